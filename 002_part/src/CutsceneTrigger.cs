using UnityEngine;

/// <summary>
/// Sits on a scene's trigger area; the first hero to walk into it starts the cutscene.
/// </summary>
public class CutsceneTrigger : MonoBehaviour
{
	public CutsceneController cutsceneController;
	public bool hasBeenTriggered;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (!hasBeenTriggered && coll.gameObject.CompareTag("Hero"))
		{
			hasBeenTriggered = true;
			GetComponent<Collider2D>().enabled = false;
			cutsceneController.StartScene(coll.gameObject.GetComponent<Hero>());
		}
	}
}
