/*
 * Scrolls the container right at speed and wraps it back to its start after 3 units, stretching
 * the first and last sprites so both ends of the row grow and shrink with the scroll.
 */
using UnityEngine;

public class HydraWaterContainer : MonoBehaviour
{
	public float speed;
	public SpriteRenderer[] sprites;
	public float spriteOrigScale;
	public Vector3 origPosition;

	public HydraWaterContainer(){}
	public void Start()
	{
		origPosition = base.transform.position;
		spriteOrigScale = 0.75f;
	}
	
	public void Update()
	{
		Vector3 position = base.transform.position;
		position.x += speed * Time.deltaTime;
		base.transform.position = position;

		float offset = base.transform.position.x - origPosition.x;

		if(base.transform.position.x >= origPosition.x + 3f)
		{
			Vector3 position2 = base.transform.position;
			// Subtracting the offset lands exactly on origPosition.x, so the offset restarts at 0.
			position2.x -= Mathf.Abs(offset);
			base.transform.position = position2;

			offset = base.transform.position.x - origPosition.x;
		}

		// Share of the 3-unit cycle: at offset 1.5 it is 0.5, so both end sprites get an x scale
		// of 0.5 * 0.75 = 0.375; at 0.75 the first gets 0.1875 and the last 0.5625.
		float cycleFraction = offset / 3f;

		Vector3 localScale = sprites[0].transform.localScale;
		localScale.x = cycleFraction * spriteOrigScale;
		sprites[0].transform.localScale = localScale;
		SpriteRenderer secondSprite = sprites[1];
		SpriteRenderer firstSprite = sprites[0];
		Vector3 position3 = sprites[0].transform.position;
		float neighbourLeftEdge = secondSprite.bounds.min.x;
		// Butts the first sprite's right edge against the second sprite's left edge; the last
		// sprite is likewise placed right of the second-to-last, so sprites needs at least two
		// entries.
		position3.x = neighbourLeftEdge - firstSprite.bounds.extents.x;
		sprites[0].transform.position = position3;

		Vector3 localScale2 = sprites[sprites.Length - 1].transform.localScale;
		localScale2.x = (1f - cycleFraction) * spriteOrigScale;
		sprites[sprites.Length - 1].transform.localScale = localScale2;
		SpriteRenderer secondLastSprite = sprites[sprites.Length - 2];
		SpriteRenderer lastSprite = sprites[sprites.Length - 1];
		Vector3 position4 = sprites[sprites.Length - 1].transform.position;
		position4.x = secondLastSprite.bounds.max.x + lastSprite.bounds.extents.x;
		sprites[sprites.Length - 1].transform.position = position4;
	}
}
