/// <summary>
/// Closed first: a chest nobody has opened is closed, and Update animates only Opening and Closing.
/// </summary>
public enum TreasureChestState
{
	Closed,
	Opening,
	Closing,
	Open
}
