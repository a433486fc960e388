/*
 * One serializable conversation line: its words, a look-at target and an optional
 * ConversationEvent.
 */
using UnityEngine;

[ System.Serializable]
public class ConversationSentence {

	public TalkingPoint talkingPoint;
	public string words;
	public int vocalPlays;
	public GameObject lookAtTarget;
	public ConversationEvent conversationEvent;
}
