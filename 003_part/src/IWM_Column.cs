using UnityEngine;

/// <summary>
/// One column of the menu; IWM_Manager lists them and an option names the one it leads to.
/// </summary>
public class IWM_Column : MonoBehaviour
{
	public IWM_Column(){}
}
