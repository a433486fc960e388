/*
 * Gives an assigned 2D rigidbody one upward push of random strength, either right after
 * SetRigidbody stores a non-null body or on a direct MakeRigidbodyJump call. Both methods first
 * cancel any pending Invoke calls on this component.
 */
using UnityEngine;

public class CutsceneRigidbodyJumper : MonoBehaviour
{
    public Rigidbody2D rigidbodyToJump;

    public void SetRigidbody( Rigidbody2D r )
    {
        CancelInvoke();
        rigidbodyToJump = r;
        if( rigidbodyToJump != null )
        {
            MakeRigidbodyJump();
        }
    }
    
    public void MakeRigidbodyJump()
    {
        CancelInvoke();
        if( rigidbodyToJump != null )
        {
            rigidbodyToJump.GetComponent<Rigidbody2D>().AddForce( new Vector2( 0, Random.Range( 125f, 135f ) ) );
        }
    }
}
