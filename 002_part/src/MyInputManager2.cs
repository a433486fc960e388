using System;
using UnityEngine;
[Serializable]
public class MyInputManager2 : MonoBehaviour
{
	//we've stripped this out of MyInputManager and created our own versions of methods there that call these generic methods here
	
	#region generic methods
		public bool GetKey(MimAction action, Hero hero) 
		{
		bool result = false;
		// Input names are built per player, e.g. player number 2 gives the prefix "P2 " and the
		// axis "P2 Left Stick Y Axis".
		string myKey = "P" + hero.player.number + " ";
		
		bool doEquals = false;
		
		switch (action) 
		{
			
			case MimAction.MoveUp:
				doEquals = Input.GetKey(myKey + "Navigate Up");
				// A key, the d-pad or the stick each count; an axis must pass half deflection, so
				// small stick drift reads as no input.
				if( doEquals == true || Input.GetAxisRaw(myKey + "D-Pad Y Axis") >= 0.5f || Input.GetAxisRaw(myKey + "Left Stick Y Axis") >= 0.5f )
				{ 
					result = true;
				}
				break;
			case MimAction.MoveDown:
				doEquals = Input.GetKey(myKey + "Navigate Down");
				if( doEquals == true || Input.GetAxisRaw(myKey + "D-Pad Y Axis") <= -0.5f || Input.GetAxisRaw(myKey + "Left Stick Y Axis") <= -0.5f )
				{ 
					result = true;
				}
				break;
			case MimAction.MoveLeft:
				doEquals = Input.GetKey(myKey + "Walk Left");
				if( doEquals == true || Input.GetAxisRaw(myKey + "D-Pad X Axis") <= -0.5f || Input.GetAxisRaw(myKey + "Left Stick X Axis") <= -0.5f )
				{ 
					result = true;
				}
				break;
			case MimAction.MoveRight:
				doEquals = Input.GetKey(myKey + "Walk Right");
				if( doEquals == true || Input.GetAxisRaw(myKey + "D-Pad X Axis") >= 0.5f || Input.GetAxisRaw(myKey + "Left Stick X Axis") >= 0.5f )
				{ 
					result = true;
				}
				break;
			case MimAction.ShieldBlock:
				doEquals = Input.GetKey(myKey + "Shield Block");
				// The shield works from either a key or an analog trigger pressed past half way.
				if( doEquals == true || Input.GetAxisRaw(myKey + "Shield Trigger Axis") >= 0.5f )
				{ 
					result = true;
				}
				break;
			
			// Actions without their own case look up an input named by the player prefix and the action name.
			default:
				result = Input.GetKey(myKey + action.ToString());
				break;

		}
		
		return result;
	}
	#endregion generic methods
}
