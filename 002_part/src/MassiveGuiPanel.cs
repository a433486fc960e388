/*
 * Holds references to a panel's background plus four border and four shadow textures for other
 * code to lay out.
 */
using UnityEngine;

public class MassiveGuiPanel : MonoBehaviour
{
	public MassiveGui massiveGui;
	public GUITexture background;
	public GUITexture borderTop;
	public GUITexture borderRight;
	public GUITexture borderBottom;
	public GUITexture borderLeft;
	public GUITexture shadowTop;
	public GUITexture shadowRight;
	public GUITexture shadowBottom;
	public GUITexture shadowLeft;
}
