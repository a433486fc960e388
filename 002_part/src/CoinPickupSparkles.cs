/*
 * A one-second pickup flash: the circle's alpha falls from 0.3765 to 0 along a smoothstep curve,
 * then the object destroys itself.
 */
using UnityEngine;

public class CoinPickupSparkles : MonoBehaviour
{
	public SpriteRenderer circleGradient;
	public SmoothStepHelper circleSmoothHelper;

	public void Init(Hero newHero)
    {
        newHero.levelCreator.AddToCurrentLevel(this.gameObject);

        this.circleSmoothHelper = SmoothStepHelper.CreateWithDuration(1f);

        this.gameObject.SetActive(true);

        Invoke("DestroyThis", 1f);
    }

    public void Update()
    {
        Color circleColor = this.circleGradient.color;
        circleColor.a = Mathf.SmoothStep(0.3765f, 0f, this.circleSmoothHelper.GetPercentage());
        this.circleGradient.color = circleColor;
    }

    public void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}
