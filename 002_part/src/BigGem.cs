using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Takes a colour sprite from the level's shared pool on Start, so each big gem gets a distinct
/// colour until the pool is empty.
/// </summary>
public class BigGem : MonoBehaviour {

	public SpriteRenderer spriteRenderer, glow;

	public Sprite blue, gold, green, lime, magenta, orange, pink, purple, red, turquoise;

	public Color blueGlow, goldGlow, greenGlow, limeGlow, magentaGlow, orangeGlow, pinkGlow, purpleGlow, redGlow, turquoiseGlow;

	public LevelCreator levelCreator;

	public void Start() {
		
		levelCreator = LevelCreator.GetLevelCreator();

		//Check if the bigGemSprites list actually has any sprites before selecting the image and colour
		if (levelCreator.bigGemSpritesAvailable.Count > 0) {
		
			//A random sprite is chosen from the list
			spriteRenderer.sprite = levelCreator.bigGemSpritesAvailable[Random.Range(0, levelCreator.bigGemSpritesAvailable.Count)];

			//The sprite is then removed from the list so it can't be used again
			levelCreator.bigGemSpritesAvailable.Remove (spriteRenderer.sprite);
		}
		else {
			// With the pool empty the renderer keeps whatever sprite it already had.
			Debug.LogWarning("Ran out of Big Gem colours to use!");
		}
	}

	public void PlaceIntoHolder(GameObject holder) {
		// Setting parent keeps the world transform, so local position and scale are set after it.
		gameObject.transform.parent = holder.transform;
		gameObject.transform.localPosition = new Vector3(0, 0.09f, 0);
		gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 1);
	}
}
