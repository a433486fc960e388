/// <summary>
/// IdleIn first: a spinner at rest is idle, and StartSpinning only starts from IdleIn.
/// </summary>
public enum FlailKnightBallSpinnerState
{
	IdleIn,
	GoingOut,
	SpinningMax,
	GoingIn
}
