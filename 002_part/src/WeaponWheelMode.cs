/// <summary>
/// 0 is the ordinary wheel.
/// </summary>
public enum WeaponWheelMode
{
	Edit = 1
}
