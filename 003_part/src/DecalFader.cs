/*
 * Fades the attached sprite's alpha from its starting value to zero over five seconds along a
 * smoothstep curve, then destroys the whole game object.
 */
using UnityEngine;

public class DecalFader : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public SmoothStepHelper ssh;
    public float startingA;
    
    public void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Captured once in Start, so each Update overwrites any alpha change made by other code.
        startingA = spriteRenderer.color.a;
        ssh = SmoothStepHelper.CreateWithDuration( 5f );
    }
    
    public void Update()
    {
        Color c = spriteRenderer.color;
        c.a = Mathf.SmoothStep( startingA, 0, ssh.GetPercentage() );
        spriteRenderer.color = c;
        
        if( ssh.IsDone() )
        {
            Destroy( gameObject );
        }
    }
}
