/*
 * Keeps a loading-message object alive across scene loads and sets its text on wake. ShowText and
 * HideText find the object by tag and toggle only its text component.
 */
using UnityEngine;

public class GeneratingNewDungeon : MonoBehaviour
{
    public void Awake()
    {
        DontDestroyOnLoad( gameObject ) ;
        GetComponent<GUIText>().text = "Lady Tallowmere is preparing her dungeons for you. This might take a minute...";
    }
    
    public static void ShowText()
    {
        // If several objects share this tag, only the one FindWithTag returns is toggled.
        var self = GameObject.FindWithTag("GeneratingNewDungeon");
        if( self != null )
        {
            self.GetComponent<GUIText>().enabled = true;
        }
    }
    
    public static void HideText()
    {
        var self = GameObject.FindWithTag("GeneratingNewDungeon");
        if( self != null )
        {
            self.GetComponent<GUIText>().enabled = false;
        }
    }
}
