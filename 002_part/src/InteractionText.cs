using UnityEngine;

/// <summary>
/// Prompt box telling the hero which button interacts, framed like Tooltip by a background and four
/// border textures. Keyboard players see the key's name; gamepad players see the button icon.
/// </summary>
public class InteractionText : MonoBehaviour
{
	public GUIText text;
	public GUITexture background;
	public GUITexture borderTop;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture borderRight;
	public Renderer controllerButton;

	public void UpdateButtonMaterial(Hero hero)
	{
		// The material lookup gives null for keyboard players, who get the key name instead.
		Material material = HeroInput.GetButtonMaterialFromButtonName(hero.input.interact.gamepadButtonString, hero);
		controllerButton.material = material;
		controllerButton.gameObject.SetActive(material != null);
		text.text = (material != null) ? string.Empty : hero.input.interact.GetDisplayName(hero);
	}
}
