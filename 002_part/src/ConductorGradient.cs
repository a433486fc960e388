/*
 * Fades the glow circle in and then out, over two spans of duration seconds each, and then
 * disables itself. BeginLightingUp starts each cycle.
 */
using UnityEngine;

public class ConductorGradient : MonoBehaviour {

	#region Members

	public SpriteRenderer circleGradient;
	public float startTime;
	public float endTime;
	public float duration;
	public bool fadingIn;
	public float alphaPercentage;
	public bool justShotLightning;

	#endregion
	
	#region ConductorGradient methods
	
	public void Awake()
	{
		this.duration = 0.5f;
		this.alphaPercentage = 0.0784f;
		this.justShotLightning = false;
	}
	
	public void BeginLightingUp()
	{
		this.startTime = Time.time;
		this.endTime = this.startTime + this.duration;
		this.fadingIn = true;
		this.justShotLightning = false;
		this.GetComponent<ConductorGradient>().enabled = true;
		this.GetComponent<Conductor>().earSparks.enableEmission = true;
	}

	#endregion
	
	#region MonoBehaviour methods
	
	public void Update()
	{		
		// The peak alpha is 0.0784 while charging and 102/255 (0.4) once the conductor has shot.
		var alpha = (!this.justShotLightning) ? this.alphaPercentage : 102.0f / 255.0f;

		if(this.circleGradient.GetComponent<Renderer>().isVisible)
		{
			// Halfway through a 0.5 s span, percentElapsed is 0.5 and SmoothStep gives half the
			// peak, e.g. 0.0392 while charging. SmoothStep clamps values above 1.
			var percentElapsed = (Time.time - this.startTime) / this.duration;

			if(this.fadingIn)
			{
				var color = this.circleGradient.color;
				color.a = Mathf.SmoothStep(0.0f, alpha, percentElapsed);
				this.circleGradient.color = color;
				
				if(Time.time >= this.endTime)
				{
					this.startTime = Time.time;
					this.endTime = this.startTime + this.duration;
					this.fadingIn = false;
				}
			}
			else
			{
				var color = circleGradient.color;
				color.a = Mathf.SmoothStep(alpha, 0.0f, percentElapsed);
				circleGradient.color = color;
				
				if(Time.time >= this.endTime)
				{
					var color2 = circleGradient.color;
					color2.a = 0.0f;
					circleGradient.color = color2;
					GetComponent<ConductorGradient>().enabled = false;
				}
			}
		}
		else
		{
			// Off screen the cycle stops at once and leaves alpha where it was;
			// Conductor.OnBecameVisible sets it to zero.
			GetComponent<ConductorGradient>().enabled = false;
		}
	}
	
	#endregion
}
