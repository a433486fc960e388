/// <summary>
/// Has no named members, so its only values come from casts; the default is 0.
/// </summary>
public enum WiiUDataSaverState
{
}
