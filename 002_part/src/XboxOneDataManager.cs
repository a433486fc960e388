/*
 * XboxOneDataClass reuses every WiiUDataClass field unchanged. The helper and storage manager are
 * empty components, and the user manager holds a static Global plus a canvas, text and avatar
 * image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class XboxOneDataClass : WiiUDataClass
{
}
public class XboxOneHelper : MonoBehaviour
{

}
public class XboxOneStorageManager : MonoBehaviour
{
	
}

public class XboxOneUserManager : MonoBehaviour
{
	public static XboxOneUserManager Global;
	[Header("Xbox One User Manager")]
	public Canvas canvas;
	public Text textComponent;
	public Image avatarImage;
}
