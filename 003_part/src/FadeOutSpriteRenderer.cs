/*
 * Fades the attached sprite's alpha to zero along a smoothstep curve over the given duration. It
 * then removes only this component, leaving the now-invisible object in place.
 */
using UnityEngine;

public class FadeOutSpriteRenderer : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public float origAlpha;
    /// <summary>
    /// Read once in Start, so changing it later has no effect on a fade already running.
    /// </summary>
    public float duration;
    
    public SmoothStepHelper ssh;

    public void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        origAlpha = spriteRenderer.color.a;
        
        ssh = SmoothStepHelper.CreateWithDuration( duration );
    }
    
    public void Update()
    {
        Color c = spriteRenderer.color;
        c.a = Mathf.SmoothStep( origAlpha, 0, ssh.GetPercentage() );
        spriteRenderer.color = c;
        
        if( ssh.IsDone() )
        {
            Destroy( GetComponent<FadeOutSpriteRenderer>() );
        }
    }
}
