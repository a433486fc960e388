/*
 * While the hero is alive with low health, Warn plays the warning sound, shows the blood overlay
 * and calls itself again a second later. Otherwise it disables this component.
 */
using UnityEngine;

public class HeroHealthWarning : MonoBehaviour
{
	public Hero hero;

	public void  Awake (){

		hero = GetComponent<Hero>();

	}

	public void  Warn (){
		
		if(hero.HealthIsLow() && hero.isAlive){
			GetComponent<HeroHealthWarning>().enabled = true;
			
				hero.ui.vm.PlaySoundEffect(hero.healthWarningSound);
			Invoke("Warn", 1);

			if(!hero.ui.heroBloodRadiusOverlay.gameObject.activeSelf){
				hero.ui.heroBloodRadiusOverlay.gameObject.SetActive(true);
			}

			
		}else{
			GetComponent<HeroHealthWarning>().enabled = false;
			
		}
	}
}
