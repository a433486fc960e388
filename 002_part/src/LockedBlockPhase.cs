/// <summary>
/// LockedBlockTrigger.phase values: 0 is locked, 1 to 3 are the unlock animation.
/// </summary>
public static class LockedBlockPhase
{
	public const int Locked = 0;
}
