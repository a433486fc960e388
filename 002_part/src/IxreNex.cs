/*
 * Fills a shared Conversation with scripted lines: either a short gamepad pitch or a full
 * controller setup walkthrough. Each Prep method resets the conversation, adds sentences through
 * CreateSentence so they all share one talking point, then clears isImportant and calls
 * CheckForImportance.
 */
using UnityEngine;

public class IxreNex : MonoBehaviour
{
	
	public Conversation conversation;
	public Hero hero;
	public TalkingPoint talkingPoint;
	
	public void PrepForSmallTalk()
	{
		// Both slots are cleared first so nothing from an earlier preparation carries over; small
		// talk has no ending object.
		conversation.controllerSetup = null;
		conversation.ending = null;
		
		ResetConversation();

		conversation.sentences.Add(CreateSentence(4,"Do you have a gamepad?"));
		conversation.sentences.Add(CreateSentence(5,"If so, I can help you set it up."));
		conversation.sentences.Add(CreateSentence(7,"Choose a gamepad type and let's get started!"));
		
		conversation.isImportant = false;
		conversation.CheckForImportance();
	}
	
	public void PrepForControllerSetup(ControllerSetup controllerSetup)
	{
		conversation.controllerSetup = null;
		// The ending is the SaveControllerButtons component on the same GameObject as the
		// controller setup.
		conversation.ending = controllerSetup.GetComponent<SaveControllerButtons>();
		
		ResetConversation();

		conversation.sentences.Add(CreateSentence(4,"Let's set up your gamepad!"));
		conversation.sentences.Add(CreateSentence(6,"I'll prompt you to press each button in a moment."));
		conversation.sentences.Add(CreateSentence(5,"If you ever want to exit, press Escape."));
		conversation.sentences.Add(CreateSentence(6,"Or if a button isn't responding, press Spacebar to skip."));
		conversation.sentences.Add(CreateSentence(7,"Oh, and if your thumbstick, triggers, or D-Pad aren't working..."));
		conversation.sentences.Add(CreateSentence(7,"...you'll need to set them up on the pre-game launcher's Input tab."));
		conversation.sentences.Add(CreateSentence(3,"Anyway.  Ready?  Let's begin..."));
		
		// One prompt is added per button, in the order of the buttons collection.
		foreach (ControllerSetupButton button in controllerSetup.buttons)
		{
			string name = button.displayName;
			
			string upperName = name.ToUpper();
			
			// Direction names are compared in upper case, so a displayName of "Left" becomes
			// "Please press D-PAD LEFT."
			if (upperName == "UP" || upperName == "DOWN" || upperName == "LEFT" || upperName == "RIGHT")
			{
				name = "D-PAD " + name;
			}
			conversation.sentences.Add(CreateSentence(3,"Please press " + name.ToUpper() + "."));
		}
		
		conversation.sentences.Add(CreateSentence(5,"...  Okay, my work here is done."));
		conversation.sentences.Add(CreateSentence(6,"If you need further assistance, visit www.dungeon-game.example/gamepad for help."));
		conversation.sentences.Add(CreateSentence(3,"Good luck out there!"));
		
		
		conversation.isImportant = false;
		conversation.CheckForImportance();
	}
	
	/// <summary>
	/// The first argument sets vocalPlays on the sentence, and every sentence gets this component's
	/// talkingPoint.
	/// </summary>
	public ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}

	
	/// <summary>
	/// Must run before sentences are added, or old lines remain. Clearing hasBeenPlayed lets the
	/// conversation play again, and any existing exclamation mark object is destroyed.
	/// </summary>
	public void ResetConversation()
	{
		conversation.sentences.Clear();
		
		if (conversation.exclamationMark != null)
		{
			Destroy(conversation.exclamationMark.gameObject);
		}
		
		conversation.hasBeenPlayed = false;
	}
	

}
