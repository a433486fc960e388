/*
 * Walks a monster along its facing each frame until it reaches the target, then hands control back
 * to any cutscene and disables walking and itself.
 */
using UnityEngine;

public class MonsterIsWalkingToTarget : MonoBehaviour
{
	//put this on the monster you want to walk towards a certain target
	public Vector3 startSpot;
	public GameObject target;
	public Monster monster;
	public CutsceneController cutsceneController;
	
	public void Update()
	{
		Vector3 newPosition = monster.transform.position;
		newPosition.x = newPosition.x + ((transform.localScale.x >= 0.0f) ? monster.baseMoveSpeed : -monster.baseMoveSpeed)  * Time.deltaTime;
		monster.transform.position = newPosition;
		
		// The side of the target that the start spot is on picks the test; for example, with start
		// x 5 and target 2, it stops once x is at most 2.1.
		if( (startSpot.x > target.transform.position.x && transform.position.x <= (target.transform.position.x + 0.1f))
		|| (startSpot.x < target.transform.position.x && transform.position.x >= (target.transform.position.x - 0.1f)))
		{
			if(cutsceneController != null)
			{
				cutsceneController.cutscene.isPlayingEvent = false;
				cutsceneController.BeginNextSequence();
			}
			monster.GetComponent<MonsterIsWalking>().enabled = false;
			this.GetComponent<MonsterIsWalkingToTarget>().enabled = false;
		}
	}
}
