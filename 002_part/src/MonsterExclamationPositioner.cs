/*
 * Each LateUpdate keeps the exclamation 0.2 units above its monster's red arrow point, and
 * destroys it once that monster is gone.
 */
using UnityEngine;

public class MonsterExclamationPositioner : MonoBehaviour 
{
	//This class positions the MonsterExclamation above the monster
	
	
	public void LateUpdate ()
	{
		if(this.GetComponent<MonsterExclamation>().monster != null)
		{
			this.transform.position = this.GetComponent<MonsterExclamation>().monster.redArrowPosition.transform.position + new Vector3(0.0f, 0.2f, 0.0f);
		}
		else
		{
			Destroy(this.gameObject);
		}
		
		
	}


}
