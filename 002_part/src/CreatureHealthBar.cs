/*
 * Draws a creature's health bar with two GUITextures. Start spawns a foreground from the hero's
 * prefab set and clones it as a faint full-width backing. Each LateUpdate turns the collider's
 * world width into screen pixels, sizes the foreground by the health fraction and puts both bars
 * at the creature's screen position. Both textures are separate objects, so OnEnable, OnDisable
 * and OnDestroy toggle and remove them by hand.
 */
using UnityEngine;

public class CreatureHealthBar : MonoBehaviour
{
	public BoxCollider2D coll;
    public GUITexture texture;
    public GUITexture backTexture;
	public Creature creature;
	public float worldWidth;

	public void Start()
	{
        Hero hero = Hero.GetHero();
        texture = ( ( GameObject )Instantiate( hero.ui.prefabMaster.creatureHealthBarGuiTexture ) ).GetComponent< GUITexture >();
        texture.transform.parent = hero.ui.creatureHealthBars;

        Vector3 pos = texture.transform.localPosition;
        // The z values, -1 here and -2 on the backing, set the draw order between the two bars.
        pos.z = -1f;
        texture.transform.localPosition = pos;

		// The absolute value keeps a flipped, negative scale from giving a negative width: size 2
		// at scale -1.5 gives 3 units.
		worldWidth = coll.size.x * Mathf.Abs( transform.lossyScale.x );

        backTexture = ( ( GameObject )Instantiate( texture.gameObject ) ).GetComponent< GUITexture >();
        {
            Color color = backTexture.color;
            // 60/255 is about 0.24 alpha, so the backing shows as a faint full-length track.
            color.a = 60f / 255f;
            backTexture.color = color;
        }
        {
            pos = backTexture.transform.localPosition;
            pos.z = -2f;
            backTexture.transform.localPosition = pos;
        }
	}

	public void LateUpdate()
	{
        float barWidth;
        {
            // The screen width comes from projecting the origin and a point worldWidth along x,
            // then taking the x difference.
            Vector3 maxPoint = Camera.main.WorldToScreenPoint( new Vector3( worldWidth, 0f, 0f ) );
            Vector3 minPoint = Camera.main.WorldToScreenPoint( new Vector3( 0f, 0f, 0f ) );
            barWidth = maxPoint.x - minPoint.x;
        }
        {
            Rect rect = texture.pixelInset;
            // Multiplying by 1f forces float division: health 30 of 120 on an 80 px bar gives 20
            // px.
            rect.width = barWidth * ( creature.health / ( creature.maxHealth * 1f ) );
            texture.pixelInset = rect;
        }
        {
            Vector3 monsterCenter = Camera.main.WorldToScreenPoint( transform.position );
            Rect rect = texture.pixelInset;
            // Centres the bar on the creature horizontally, with its bottom edge at the creature's
            // screen y.
            rect.x = monsterCenter.x - barWidth * 0.5f;
            rect.y = monsterCenter.y;
            texture.pixelInset = rect;
        }
        {
            Rect rectBack = backTexture.pixelInset;
            rectBack.width = barWidth;
            // The backing shares the foreground's origin at full width, so lost health shows as
            // the uncovered right part.
            rectBack.x = texture.pixelInset.x;
            rectBack.y = texture.pixelInset.y;
            backTexture.pixelInset = rectBack;
        }
	}

	public void OnDestroy()
	{
        if( texture != null )
        {
            Destroy( texture.gameObject );
        }
        if( backTexture != null )
        {
            Destroy( backTexture.gameObject );
        }
	}

    public void OnDisable()
    {
        if( texture != null )
        {
            texture.gameObject.SetActive( false );
        }
        if( backTexture != null )
        {
            backTexture.gameObject.SetActive( false );
        }
    }

    public void OnEnable()
    {
        if( texture != null )
        {
            texture.gameObject.SetActive( true );
        }
        if( backTexture != null )
        {
            backTexture.gameObject.SetActive( true );
        }
    }
}
