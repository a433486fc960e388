/*
 * Fades a GUI text and a GUI texture to zero alpha together over one second, then removes itself
 * and deactivates the object. ApplyToGameObject restarts the fade by dropping any existing fader
 * and adding a fresh one, but only to an active object.
 */
using UnityEngine;

public class FadeOutTextAndBackground : MonoBehaviour
{
    public GUIText text;
    public GUITexture bg;
    public SmoothStepHelper ssh;
    public float textOrigAlpha;
    public float bgOrigAlpha;
    
    public void Start()
    {
        // GetComponentInChildren also searches this object itself, so the text and texture may sit
        // on the root.
        text = transform.GetComponentInChildren<GUIText>().GetComponent<GUIText>();
        bg = transform.GetComponentInChildren<GUITexture>().GetComponent<GUITexture>();
        textOrigAlpha = text.color.a;
        bgOrigAlpha = bg.color.a;
        
        ssh = SmoothStepHelper.CreateWithDuration( 1f );
    }
    
    public void Update()
    {
        float p = ssh.GetPercentage();

        Color c = text.color;
        c.a = Mathf.SmoothStep( textOrigAlpha, 0, p );

        text.color = c;
        
        c = bg.color;
        c.a = Mathf.SmoothStep( bgOrigAlpha, 0, p );

        bg.color = c;
        
        if( ssh.IsDone() )
        {
            GetComponent<FadeOutTextAndBackground>().enabled = false;
            Destroy( GetComponent<FadeOutTextAndBackground>() );
            gameObject.SetActive( false );
        }
    }

    public static void ApplyToGameObject( GameObject go, GameObject commandingObject )
    {
        var oldF = go.GetComponent<FadeOutTextAndBackground>();
        if( oldF != null )
        {
            // Destroy is deferred to the end of the frame, so the old and new faders briefly
            // coexist.
            Destroy( oldF );
        }
        
        if( go.activeSelf )
        {
            go.AddComponent<FadeOutTextAndBackground>();
        }
    }
}
