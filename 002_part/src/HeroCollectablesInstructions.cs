/*
 * Flashes the instruction panel. ChangeBackgroundFromBlueToBlack sets a blue background with black
 * text, plays the new-objective sound and enables this component. Update then eases the background
 * to black and the text to white over 0.75 seconds before disabling itself.
 */
using UnityEngine;

public class HeroCollectablesInstructions : MonoBehaviour
{
	public Color blue;
	public Color black;
	
	public GUITexture background;
	public SmoothStepHelper ssh;
	
	public Hero hero;
	
	void Awake()
	{
		GUIText gt = this.GetComponent<GUIText>();
		// Awake lowers the text by 2 pixels once.
		gt.pixelOffset = new Vector2(gt.pixelOffset.x, gt.pixelOffset.y - 2);
	}
	
	public void ChangeBackgroundFromBlueToBlack()
	{
		this.background.color = this.blue;
		
		this.GetComponent<GUIText>().color = Color.black;
		
		this.ssh = SmoothStepHelper.CreateWithDuration(0.75f);
		this.GetComponent<HeroCollectablesInstructions>().enabled = true;
		
		this.hero.ui.vm.PlaySoundEffect(this.hero.ui.newObjectiveSound);
	}

	// Update is called once per frame
	public void Update()
	{
		float ease = Mathf.SmoothStep(0.0f, 1.0f, this.ssh.GetPercentage());
		
		this.background.color = Color.Lerp(this.blue, this.black, ease);
		this.GetComponent<GUIText>().color = Color.Lerp(Color.black, Color.white, ease);
		
		
		if(this.ssh.IsDone())
		{
			this.GetComponent<HeroCollectablesInstructions>().enabled = false;
		}
	}
}
