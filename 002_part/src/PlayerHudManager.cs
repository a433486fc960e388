/*
 * Lays out two to four player HUDs side by side, centered horizontally with a 10-pixel gap between
 * neighbors. The layout is rerun every frame from LateUpdate, so it follows changes in screen
 * size. Only each HUD's x is changed; y and z are kept, and with zero, one or more than four HUDs
 * nothing is moved.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerHudManager : MonoBehaviour
{
    public List<PlayerHud> huds = new List<PlayerHud>();

    public void UpdateHudPositions()
    {	
        if (huds.Count == 0)
            return;

        // Every HUD is placed as if it had the first HUD's background width.
        float hudWidth = huds[0].background.pixelInset.width;

        int center = Mathf.RoundToInt((float)Screen.width * 0.5f);

        float xPos2Hud1 = 0;
        float xPos2Hud2 = 0;

        float xPos3Hud1 = 0;
        float xPos3Hud2 = 0;
        float xPos3Hud3 = 0;

        float xPos4Hud1 = 0;
        float xPos4Hud2 = 0;
        float xPos4Hud3 = 0;
        float xPos4Hud4 = 0;
		
		int margin = 10;

        switch (huds.Count)
        {
            case 2:

                // Example for a 1000-pixel screen and 200-pixel HUDs: center 500 gives 295 and 505
                // here, leaving a 10-pixel gap from 495 to 505; each value is divided by
                // Screen.width to get the 0..1 position.
                xPos2Hud1 = center - margin * 0.5f - hudWidth;
				huds[0].transform.localPosition = new Vector3(xPos2Hud1 / Screen.width, huds[0].transform.localPosition.y, huds[0].transform.localPosition.z);

                xPos2Hud2 = center + margin * 0.5f;
				huds[1].transform.localPosition = new Vector3(xPos2Hud2 / Screen.width, huds[1].transform.localPosition.y, huds[1].transform.localPosition.z);
                break;
            case 3:

                // Three HUDs: the middle one is centered on the screen, so with the same numbers
                // the row is 190, 400 and 610, spanning 190 to 810.
                xPos3Hud1 = center - hudWidth * 0.5f - margin - hudWidth;
				huds[0].transform.localPosition = new Vector3(xPos3Hud1 / Screen.width, huds[0].transform.localPosition.y, huds[0].transform.localPosition.z);

                xPos3Hud2 = center - hudWidth * 0.5f;
				huds[1].transform.localPosition = new Vector3(xPos3Hud2 / Screen.width, huds[1].transform.localPosition.y, huds[1].transform.localPosition.z);

                xPos3Hud3 = center + hudWidth * 0.5f + margin;
				huds[2].transform.localPosition = new Vector3(xPos3Hud3 / Screen.width, huds[2].transform.localPosition.y, huds[2].transform.localPosition.z);
                break;
            case 4:

                // Four HUDs: a pair on each side of a 10-pixel center gap, giving 85, 295, 505 and
                // 715, so both outer margins are 85 pixels.
                xPos4Hud1 = center - margin * 0.5f - hudWidth - margin - hudWidth;
				huds[0].transform.localPosition = new Vector3(xPos4Hud1 / Screen.width, huds[0].transform.localPosition.y, huds[0].transform.localPosition.z);

                xPos4Hud2 = center - margin * 0.5f - hudWidth;
				huds[1].transform.localPosition = new Vector3(xPos4Hud2 / Screen.width, huds[1].transform.localPosition.y, huds[1].transform.localPosition.z);

                xPos4Hud3 = center + margin * 0.5f;
				huds[2].transform.localPosition = new Vector3(xPos4Hud3 / Screen.width, huds[2].transform.localPosition.y, huds[2].transform.localPosition.z);

                xPos4Hud4 = center + margin * 0.5f + hudWidth + margin;
				huds[3].transform.localPosition = new Vector3(xPos4Hud4 / Screen.width, huds[3].transform.localPosition.y, huds[3].transform.localPosition.z);
                break;
        }
    }
	
	/// <summary>
	/// Runs after every Update call in the frame.
	/// </summary>
	public void LateUpdate()
	{
		UpdateHudPositions();
	}
}
