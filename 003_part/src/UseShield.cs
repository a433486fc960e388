using UnityEngine;

public class UseShield : MonoBehaviour 
{

}
