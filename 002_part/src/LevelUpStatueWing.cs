/*
 * Animates one wing of a level-up statue by rotating the parent transform and crossfading two
 * sprite renderers. Awake records the parent's starting rotation. Raise, Lower and QuickFlap start
 * a timer in ssh and set flags that Update reads to move the parent between that rotation and
 * identity. Each Become* method puts the previous colour's sprite on sr at full alpha and the new
 * one on sr2 at zero alpha, and Update fades between them using sshColor.
 */
using UnityEngine;

public class LevelUpStatueWing : MonoBehaviour
{
	public LevelUpStatue statue;
	public SpriteRenderer sr;
	public SpriteRenderer sr2;
	/// <summary>
	/// Lower ends at this saved rotation and Raise ends at identity.
	/// </summary>
	public Quaternion parentQOrig;
	public SmoothStepHelper ssh;
	public bool raising;
	public bool lowering;
	public bool quickFlapUp;
	public bool quickFlapDown;
	public Sprite spriteGrey;
	public Sprite spriteTeal;
	public Sprite spriteRed;
	public Sprite spriteGreen;
	public Sprite spritePurple;
	public SmoothStepHelper sshColor;
	
	public void Awake()
	{
		parentQOrig = transform.parent.transform.localRotation;
	}
	
	public void Raise()
	{
		ssh = SmoothStepHelper.CreateWithDuration(1);
		raising = true;
		
		// The OneHundredHealthChallenge turns the wing green; any other challenge turns it red.
		if (ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge)
		{
			BecomeGreen();
		}
		else
		{
			BecomeRed();
		}
	}
	
	public void Lower()
	{
		ssh = SmoothStepHelper.CreateWithDuration(2f);
		lowering = true;
	}
	
	/// <summary>
	/// Clears raise and lower so Update runs the flap. It first moves toward the saved rotation,
	/// then back to identity, and each leg takes half of the statue's spawnRate.
	/// </summary>
	public void QuickFlap()
	{
		raising = false;
		lowering = false;
		quickFlapUp = true;
		quickFlapDown = true;
		ssh = SmoothStepHelper.CreateWithDuration(statue.spawnRate * 0.5f);
	}
	
	/// <summary>
	/// The Become* methods form a cycle, grey to teal to red to green to purple to grey, and each
	/// one starts from the previous sprite in that cycle.
	/// </summary>
	public void BecomeTeal()
	{
		sr.sprite = spriteGrey;
		Color color1 = sr.color;
		color1.a = 1;
		sr.color = color1;
		
		sr2.sprite = spriteTeal;
		Color color2 = sr2.color;
		color2.a = 0;
		sr2.color = color2;
		
		sshColor = SmoothStepHelper.CreateWithDuration(1f);
		
		GetComponent<LevelUpStatueWing>().enabled = true;
	}
	
	public void BecomeRed()
	{
		sr.sprite = spriteTeal;
		Color color1 = sr.color;
		color1.a = 1;
		sr.color = color1;
		
		sr2.sprite = spriteRed;
		Color color2 = sr2.color;
		color2.a = 0;
		sr2.color = color2;
		
		sshColor = SmoothStepHelper.CreateWithDuration(1f + statue.spawnRate);
	}
	
	public void BecomeGreen()
	{
		sr.sprite = spriteRed;
		Color color1 = sr.color;
		color1.a = 1;
		sr.color = color1;
		
		sr2.sprite = spriteGreen;
		Color color2 = sr2.color;
		color2.a = 0;
		sr2.color = color2;
		
		// The fade gets shorter as spawnRate grows; for example, a spawnRate of 0.25 gives a 0.75
		// second fade.
		sshColor = SmoothStepHelper.CreateWithDuration(1f - statue.spawnRate);
	}
	
	public void BecomePurple()
	{
		sr.sprite = spriteGreen;
		Color color1 = sr.color;
		color1.a = 1;
		sr.color = color1;
		
		sr2.sprite = spritePurple;
		Color color2 = sr2.color;
		color2.a = 0;
		sr2.color = color2;
		
		sshColor = SmoothStepHelper.CreateWithDuration(1f - statue.spawnRate);
	}
	
	public void BecomeGrey()
	{
		sr.sprite = spritePurple;
		Color color1 = sr.color;
		color1.a = 1;
		sr.color = color1;
		
		sr2.sprite = spriteGrey;
		Color color2 = sr2.color;
		color2.a = 0;
		sr2.color = color2;
		
		sshColor = SmoothStepHelper.CreateWithDuration(3f);
	}
	
	/// <summary>
	/// The sshColor crossfade runs every frame. The branches below are checked in order, so raising
	/// wins over a flap and a flap wins over lowering.
	/// </summary>
	public void Update()
	{
		Color color1 = sr.color;
		color1.a = Mathf.SmoothStep(1f,0f,sshColor.GetPercentage());
		sr.color = color1;
		
		Color color2 = sr2.color;
		color2.a = Mathf.SmoothStep(0f,1f,sshColor.GetPercentage());
		sr2.color = color2;
		

		float amountChanged = Mathf.SmoothStep(0f, 1f, ssh.GetPercentage());

		
		if (raising == true)
		{
			transform.parent.localRotation = Quaternion.Lerp(parentQOrig, Quaternion.identity, amountChanged);
			
			Color color3 = sr.color;
			// While raising, the rotation timer drives the alpha and replaces the values just set
			// from sshColor.
			color3.a = Mathf.SmoothStep(1, 0, ssh.GetPercentage());
			sr.color = color3;
			
			Color color4 = sr2.color;
			color4.a = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
			sr2.color = color4;
			
			if (ssh.IsDone() == true)
			{
				raising = false;
			}
		}
		else if (quickFlapUp == true)
		{
			transform.parent.localRotation = Quaternion.Lerp(Quaternion.identity, parentQOrig, amountChanged);
			if (ssh.IsDone() == true)
			{
				quickFlapUp = false;
				// The second leg of the flap gets a new timer of the same length.
				ssh = SmoothStepHelper.CreateWithDuration(statue.spawnRate * 0.5f);
			}
		}
		else if (quickFlapDown == true)
		{
			transform.parent.localRotation = Quaternion.Lerp(parentQOrig, Quaternion.identity, amountChanged);
			
			if (ssh.IsDone() == true)
			{
				quickFlapDown = false;
			}
		}
		else if (lowering == true)
		{
			transform.parent.localRotation = Quaternion.Lerp(Quaternion.identity, parentQOrig, amountChanged);
			if (ssh.IsDone() == true)
			{
				lowering = false;
			}
		}
		
		
	}
	
}
