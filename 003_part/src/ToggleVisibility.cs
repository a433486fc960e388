using UnityEngine;

/// <summary>
/// Has no members and no behaviour.
/// </summary>
public class ToggleVisibility : MonoBehaviour 
{

}
