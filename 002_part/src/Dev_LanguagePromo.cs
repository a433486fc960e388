/*
 * Dev hotkeys that replace a spawned character's conversation with two fixed lines and start it: U
 * targets the quest giver, O the cat lady.
 */
using UnityEngine;

public class Dev_LanguagePromo : MonoBehaviour 
{
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.U)) {
			// Finds the spawned instance by its clone name, so that object must be in the scene
			// when the key is pressed.
			GameObject gameObject = GameObject.Find ("QuestGiver(Clone)");
			QuestGiver questGiver = gameObject.GetComponent<QuestGiver> ();

			// Clearing first means only the two new sentences remain, in the order added.
			questGiver.conversation.sentences.Clear ();
			questGiver.conversation.sentences.Add (questGiver.CreateSentence (4, "Quiero aprender algo nuevo!"));
			questGiver.conversation.sentences.Add (questGiver.CreateSentence (7, "Je ne sais pas ce que je dis!"));
			questGiver.conversation.enabled = true;
			questGiver.conversation.Advance ();
		} 
		else if (Input.GetKeyDown (KeyCode.O)) {
			GameObject gameObject = GameObject.Find ("CatLady(Clone)");
			CatLady catLady = gameObject.GetComponent<CatLady> ();

			catLady.conversation.sentences.Clear ();
			catLady.conversation.sentences.Add (catLady.CreateSentence (4, "Don't worry, Lady Tallowmere."));
			catLady.conversation.sentences.Add (catLady.CreateSentence (6, "I'm sure we can find some help."));
			catLady.conversation.enabled = true;
			catLady.conversation.Advance ();
		}
	}
}
