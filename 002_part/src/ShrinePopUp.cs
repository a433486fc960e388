/*
 * Gear-style text pop-up placed over a shrine's popUpPoint, with a pointer triangle under it,
 * which hides itself on every Update.
 */
using UnityEngine;

[System.Serializable]
public class ShrinePopUp : HeroEquipmentText
{
	public Shrine shrine;
    public GUITexture triangle;
	public bool lootIsAnUpgrade;
    
	public ShrinePopUp()
	{
	}	
  
	public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
	{
		// An empty description is replaced before the base class lays out the text.
		if(newDescription.Length == 0)
			newDescription = "Description needed.";
        
		base.SetText(newTitleText, newTitleColor, newStars, newDescription, correspondingGameObject, hero);

        
        //position popup above shrine
        Vector2 tempShrinePosition = Camera.main.WorldToScreenPoint (shrine.popUpPoint.position);
        Vector3 tempBgPosition = transform.position;
       // Screen pixels become viewport fractions; for example screen width 1000, shrine x 510 and
       // background width 200 give (500 - 100) / 1000 = 0.4, centring the box 10 pixels left of
       // the point.
       tempBgPosition.x = ((tempShrinePosition.x - 10) - background.pixelInset.width * 0.5f) / Screen.width;
       // The box is raised 29 pixels plus its own height above the point.
       tempBgPosition.y = (((tempShrinePosition.y + 10) + 5) + 14f + Mathf.Abs(background.pixelInset.height)) / Screen.height;
       transform.position = tempBgPosition;
        
        //position triangle
        Rect tempTriPIRect = new Rect();
        tempTriPIRect = triangle.pixelInset;
        // Centres the triangle horizontally under the background and places it below the
        // background's bottom edge.
        tempTriPIRect.x = background.pixelInset.x + background.pixelInset.width * 0.5f - triangle.pixelInset.width * 0.5f;
        tempTriPIRect.y = background.pixelInset.y - Mathf.Abs(background.pixelInset.height) - triangle.pixelInset.height;
        triangle.pixelInset = tempTriPIRect;
       
        
        gameObject.SetActive(true);
   
		// Always returns false.
		return false;
	}
  
    public void Update()
    {
        // Hides on the next Update, so the pop-up stays up only while SetText keeps being called.
        gameObject.SetActive(false);
    }
}
