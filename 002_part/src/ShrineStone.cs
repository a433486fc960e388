/*
 * Holds the data and scene references for one shrine stone type, used by Shrine when showing and
 * activating it, and builds its localised name and a two-bullet description.
 */
using UnityEngine;
using System.Text;

public class ShrineStone : MonoBehaviour 
{
	public string shrineName;
	public string shrineNameStringID;
	public string shrineDescriptionStringID;
	public Color fontColor;
	
	[TextArea(4,10)]
	public string description;
	
	public ShrineStoneType type;
	public Texture popUpIconTexture;
	
	public ParticleSystem particles;

	public GameObject smallStoneObject;
	
	[Header("Stone Stuff")]
	public SpriteRenderer spriteRenderer;
	public ParticleSystem activationParticles;
	public SpriteRenderer glow;
	public SpriteRenderer shadow;
    public AudioSource activationSound;
    public AudioSource activationSound2;
	
	public string LocalisedShrineName
	{
		get
		{
            return LanguageManager.GetString(shrineNameStringID);
		}
	}
	
	public string LocalisedShrineDescription
	{
		get
		{
            // The second bullet always states the 60 second duration that ShrineEffect applies to
            // every stone type.
            StringBuilder builder = new StringBuilder();
			builder.Append("• ");
			builder.Append(LanguageManager.GetString(shrineDescriptionStringID));
			builder.Append("\n• ");
            builder.Append(LanguageManager.GetString("Shrine_Lasts60Seconds"));
            return builder.ToString();
        }
	}
}
