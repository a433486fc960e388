/*
 * Hello only writes "Hello" to the Unity log.
 */
using UnityEngine;

public class NetInputText : MonoBehaviour
{
	
	public NetInputText(){}
	public void Hello()
	{
		Debug.Log("Hello");
	}
}
