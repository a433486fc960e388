/*
 * Shows how many objects are tagged Monster, counted at Start and again on each UpdateCount call.
 */
using UnityEngine;

public class EnemiesRemaining : MonoBehaviour
{
    public GUITexture background;

    public void Start()
    {
        UpdateCount();
    }
    
    public void UpdateCount()
    {
        GameObject[] remaining = GameObject.FindGameObjectsWithTag( "Monster" );
        GetComponent<GUIText>().text = "Enemies Remaining:  " + remaining.Length;
        
        var r = background.pixelInset;
        // Sizes the background to the text's screen width plus 20 pixels.
        r.width = GetComponent<GUIText>().GetScreenRect().width + 20;
        background.pixelInset = r;
    }
}
