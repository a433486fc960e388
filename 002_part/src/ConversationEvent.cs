/*
 * The base conversation step; subclasses override the empty ExecuteEvent.
 */
using UnityEngine;

[System.Serializable]
public class ConversationEvent : MonoBehaviour
{
    public virtual void ExecuteEvent( Hero commandingHero ) {

	}
}
