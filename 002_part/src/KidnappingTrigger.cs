using UnityEngine;

/// <summary>
/// Sits on the caretaker; the first hero to walk into it starts the kidnapping cutscene.
/// </summary>
public class KidnappingTrigger : MonoBehaviour
{
	public Kidnapping kidnapping;
	public bool hasBeenTriggered;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		if (!hasBeenTriggered && coll.gameObject.CompareTag("Hero"))
		{
			hasBeenTriggered = true;
			GetComponent<Collider2D>().enabled = false;
			kidnapping.StartScene(coll.gameObject.GetComponent<Hero>());
		}
	}
}
