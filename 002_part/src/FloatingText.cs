/*
 * Shows pooled floating text labels that follow a physics anchor launched upward.
 * CreateFloatingText takes a text from the pool and reuses or creates its anchor, and Float
 * launches the anchor and schedules a fade. Update turns the anchor's world position into a screen
 * pixel offset, grows the font from 1 to its target size, and fades the alpha. When the fade ends,
 * the object returns to the pool.
 */
using System;
using UnityEngine;

public class FloatingText : MonoBehaviour
{
	public static void CreateFloatingText(Vector3 pos, string text, Color color, int fontSize, Hero hero)
	{
		FloatingText floatingText = hero.ui.poolManager.PutFloatingTextAtPosition(pos);
		// The anchor is created once per pooled text and reused afterwards. A reused, inactive
		// anchor has its velocity cleared before it is shown again.
		if (floatingText.anchor == null)
		{
			floatingText.anchor = UnityEngine.Object.Instantiate<GameObject>(floatingText.rigidbodyPrefab, pos, Quaternion.identity);
			floatingText.anchorRigidbody2D = floatingText.anchor.GetComponent<Rigidbody2D>();
		}
		else
		{
			floatingText.anchor.transform.position = pos;
			if (!floatingText.anchor.gameObject.activeSelf)
			{
				floatingText.anchorRigidbody2D.velocity = Vector2.zero;
				floatingText.anchor.gameObject.SetActive(true);
			}
		}
		Vector3 position = floatingText.transform.position;
		position.z = -0.1f;
		floatingText.transform.position = position;
		floatingText.text.text = text;
		floatingText.text.color = color;
		// Starts at size 1. Update grows the font to the stored target size.
		floatingText.text.fontSize = 1;
		floatingText.properFontSize = fontSize;
		floatingText.Float();
	}

	public static string FormatDamageForText(int damageAmount)
	{
		// Negates the amount, so 12 damage is inserted as -12.
		return LanguageManager.GetString("Combat_XHealth").Replace("%NUMBER%", (-damageAmount).ToString());
	}

	public void Float()
	{
		this.fadingOut = false;
		// Parents the anchor beside the text. The text's transform is zeroed because its screen
		// position comes from pixelOffset.
		this.anchor.transform.parent = base.transform.parent;
		base.transform.position = new Vector3(0f, 0f, -0.1f);
		float upwardForce = UnityEngine.Random.Range(500f, 600f);
		// Font size selects the launch strength and life. A size of 18 or more gives 1.3 times the
		// force and 0.8 s, 14 or less gives 0.7 times and 0.5 s, and anything else gives 0.6 s.
		// For example, size 17 lives 0.6 s and grows over its first 0.15 s.
		if (this.properFontSize >= 18)
		{
			upwardForce *= 1.3f;
			this.duration = 0.8f;
		}
		else if (this.properFontSize <= 14)
		{
			upwardForce *= 0.7f;
			this.duration = 0.5f;
		}
		else
		{
			this.duration = 0.6f;
		}
		this.sshFontSize = SmoothStepHelper.CreateWithDuration(this.duration * 0.25f);
		this.anchorRigidbody2D.velocity = Vector2.zero;
		this.anchorRigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range(-125f, 125f), upwardForce));
		// FadeOutText is called by name after the life span, so renaming it breaks the fade.
		base.Invoke("FadeOutText", this.duration);
	}

	public void Update()
	{
		// Text follows the anchor each frame through Camera.main's screen projection.
		Vector3 anchorScreenPoint = UnityEngine.Camera.main.WorldToScreenPoint(this.anchor.transform.position);
		this.thisGuiText.pixelOffset = new Vector2(anchorScreenPoint.x, anchorScreenPoint.y);
		this.text.fontSize = (int)Mathf.SmoothStep(1f, (float)this.properFontSize, this.sshFontSize.GetPercentage());
		if (this.fadingOut)
		{
			Color color = this.thisGuiText.color;
			color.a = Mathf.SmoothStep(1f, 0f, this.ssh.GetPercentage());
			this.thisGuiText.color = color;
			if (this.ssh.IsDone())
			{
				this.DestroyTextAndAnchor();
			}
		}
	}

	public void DestroyTextAndAnchor()
	{
		base.GetComponent<PooledObject>().AddToPool();
	}

	public void FadeOutText()
	{
		this.fadingOut = true;
		// The fade lasts 0.6 of the life span, for example 0.36 s at size 17.
		this.ssh = SmoothStepHelper.CreateWithDuration(this.duration * 0.6f);
	}

	public GameObject rigidbodyPrefab;

	public GameObject anchor;

	public SmoothStepHelper ssh;

	public float duration;

	public SmoothStepHelper sshFontSize;

	public int properFontSize;

	public GUIText text;

	public bool fadingOut;

	public Color greenColor;

	public Color goldColor;

	public Color xpColor;

	public static Color HeartColor = new Color(0.14117648f, 0.9254902f, 0.18039216f, 0.9f);

	public static Color KeyColor = new Color(0.9411765f, 0.8980392f, 0.16078432f, 0.9f);

	public static Color CoinColor = new Color(1f, 0.9372549f, 0.34509805f, 0.9f);

	public static Color OgreBottleColor = new Color(0.7019608f, 0.44705883f, 0.85490197f, 0.9f);

	public static Color SoulColor = new Color(0f, 0.69803923f, 0.8392157f, 0.9f);

	public Color heartColor;

	public Color keyColor;

	public Color coinColor;

	public Color ogreBottleColor;

	public Color soulColor;

	public static Color ShrineColor = new Color(0.9490196f, 0.7137255f, 0.14509805f, 1f);

	public static int DefaultFontSize = 15;

	/// <summary>
	/// Sizes of 14 fall in Float's short, light-launch group, while 18 and above get the long,
	/// strong launch.
	/// </summary>
	public static int CoinFontSize = 14;

	public static int EnemySlainFontSize = 18;

	public static int BlockedFontSize = 14;

	public static int DamageDealtFontSize = 14;

	public static int HealthReceivedFontSize = 17;

	public static int TreasureChestLootFontSize = 17;

	public static int StunnedFontSize = 19;

	public static int SmallKeyFontSize = 18;

	public static int SoulFontSize = 18;

	public static int WarningFontSize = 19;

	public static int HeroTookDamageFontSize = 17;

	public static int PotionConsumptionFontSize = 15;

	public static int ShrineSize = 18;

	public GUIText thisGuiText;

	public Rigidbody2D anchorRigidbody2D;
}
