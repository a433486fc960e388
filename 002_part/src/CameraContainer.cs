/*
 * Moves and zooms the camera rig each frame. With one hero it follows a target object parented to
 * the hero or to a positioner, and on mobile it picks a size by screen shape. With two or more
 * heroes it centres on their average position and grows the orthographic size until all of them
 * fit. SetSize writes one size to every camera and records it as targetSize.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraContainer : MonoBehaviour
{
	public void Awake()
	{
		if (this.hero == null)
		{
			this.hero = Hero.GetHero();
		}
		this.target.transform.parent = this.hero.transform;
		this.target.transform.localPosition = Vector3.zero;
		base.transform.position = this.target.transform.position;
	}

	public void Update()
	{
		if (this.hero.ui.gameInfo.heroes.Count >= 2)
		{
			Vector2 averageHeroPosition = Vector2.zero;
			for (int i = 0; i < this.hero.ui.gameInfo.heroes.Count; i++)
			{
				Hero coopHero = this.hero.ui.gameInfo.heroes[i];
				averageHeroPosition += (Vector2)coopHero.transform.position;
			}
			averageHeroPosition /= (float)this.hero.ui.gameInfo.heroes.Count;
			Rect pixelInset = this.hero.ui.playerHudManager.huds[0].background.pixelInset;
			float hudOffsetInPixels = pixelInset.height + 10f;
			Vector3 screenOriginInWorld = this.cameras[0].ScreenToWorldPoint(new Vector2(0f, 0f));
			Vector3 hudOffsetPointInWorld = this.cameras[0].ScreenToWorldPoint(new Vector2(0f, hudOffsetInPixels));
			float hudOffsetInWorld = hudOffsetPointInWorld.y - screenOriginInWorld.y;
			// Lowers the centre by half of the HUD height plus 10 pixels, in world units, so the
			// heroes sit in the view above the HUD. For example, a 90 pixel HUD whose 100 pixel
			// offset spans 2 world units lowers the centre by 1.
			averageHeroPosition.y -= hudOffsetInWorld * 0.5f;
			base.transform.position = Vector3.Lerp(base.transform.position, averageHeroPosition, Time.deltaTime * 2.5f);
			bool searchingForSize = true;
			float orthographicSize = this.cameras[0].orthographicSize;
			float savedTargetSize = this.targetSize;
			// The search starts from the stored target size and adds 1 until every hero lies
			// within the middle 70 percent of the screen. Then the real size is restored and eased
			// toward the result.
			this.SetSize(this.targetSize);
			while (searchingForSize)
			{
				bool allHeroesFit = true;
				for (int j = 0; j < this.hero.ui.gameInfo.heroes.Count; j++)
				{
					Hero heroToFit = this.hero.ui.gameInfo.heroes[j];
					Vector3 heroScreenPosition = this.cameras[0].WorldToScreenPoint(heroToFit.transform.position);
					if (heroScreenPosition.x < (float)Screen.width * 0.15f || heroScreenPosition.x > (float)Screen.width * 0.85f || heroScreenPosition.y > (float)Screen.height * 0.85f || heroScreenPosition.y < (float)Screen.height * 0.15f)
					{
						allHeroesFit = false;
						break;
					}
				}
				if (allHeroesFit)
				{
					searchingForSize = false;
					this.coopTargetSize = this.cameras[0].orthographicSize;
					this.SetSize(orthographicSize);
					break;
				}
				this.coopTargetSize = this.cameras[0].orthographicSize + 1f;
				this.SetSize(this.coopTargetSize);
			}
			this.SetSize(Mathf.Lerp(orthographicSize, this.coopTargetSize, Time.deltaTime * 0.75f));
			// SetSize overwrote targetSize during the search, so it is put back here.
			this.targetSize = savedTargetSize;
		}
		else
		{
			if (this.hero.mobileButtonArea != null)
			{
				if (this.hero.mobileButtonArea.screenIsFourThree)
				{
					// The size is set only when the target differs, so this runs once per change.
					if (this.targetSize != this.iPadTargetSize)
					{
						this.SetSize(this.iPadTargetSize);
					}
				}
				else if (this.targetSize != this.iPhoneTargetSize)
				{
					this.SetSize(this.iPhoneTargetSize);
				}
			}
			base.transform.position = Vector3.Lerp(base.transform.position, this.target.transform.position, Time.deltaTime * 2.5f);
		}
	}

	public void SetSize(float size)
	{
		this.targetSize = size;
		for (int i = 0; i < this.cameras.Count; i++)
		{
			Camera camera = this.cameras[i];
			if (camera != null)
			{
				camera.orthographicSize = size;
			}
		}
	}

	public GameObject target;

	public Hero hero;

	public List<Camera> cameras = new List<Camera>();

	public StealthKillZoom stealthKillZoom;

	public float targetSize;

	public float coopTargetSize;

	public float iPhoneTargetSize;

	public float iPadTargetSize;
}
