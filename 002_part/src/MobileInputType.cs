/// <summary>
/// None first: MobileInputTypeHandler treats an unset type as None.
/// </summary>
public enum MobileInputType
{
	None,
	Keyboard,
	Touch,
	Controller
}
