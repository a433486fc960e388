/*
 * Bobs dropped loot up and down around a point 0.55 units above its starting height, easing
 * between two heights 0.2 apart with smoothstep. Start picks a random leg length and backdates the
 * first leg by half of it, so motion begins mid-leg. Update eases along the current leg and
 * reverses direction each time a leg runs out. A child named Sparkles is switched on if one
 * exists.
 */
using UnityEngine;

public class DroppedLootFloating : MonoBehaviour
{
    public float topY;
    public float botY;
    
    public float startFloatTime;
    public float endFloatTime;
    public Direction direction;
    public float duration;
    
    public void Start()
    {
        direction = Direction.Up;
        duration = Random.Range( 1.3f, 1.7f );
        
        var raise = 0.55f;
        topY = transform.localPosition.y + 0.1f + raise;
        botY = transform.localPosition.y - 0.1f + raise;
        
        // Starting at t = 0.5 puts the loot at the midpoint. For example, an original y of 0 gives
        // bottom 0.45 and top 0.65, so the loot jumps straight to 0.55.
        startFloatTime = Time.time - (duration * 0.5f);
        endFloatTime = startFloatTime + duration;
        Transform trans = transform.Find( "Sparkles" );
        if( trans != null )
        {
            trans.gameObject.SetActive( true );
        }
    }
    
    public void Update()
    {
        // t can pass 1 in the frame before the flip, but Mathf.SmoothStep clamps it, so the loot
        // holds at the end height.
        var t = (Time.time - startFloatTime) / duration;
        switch( direction )
        {
            case Direction.Up:
            {
                var p = transform.localPosition;
                p.y = Mathf.SmoothStep( botY, topY, t );
                transform.localPosition = p;
                break;
            }
            case Direction.Down:
            {
                var p = transform.localPosition;
                p.y = Mathf.SmoothStep( topY, botY, t );
                transform.localPosition = p;
                break;
            }
        }
        
        if( Time.time >= endFloatTime )
        {
            // The next leg starts from the current time rather than the old end time, so any
            // overshoot from frame timing is dropped.
            startFloatTime = Time.time;
            endFloatTime = startFloatTime + duration;
            direction = direction == Direction.Up ? Direction.Down : Direction.Up;
        }
    }
}
