/// <summary>
/// Six pooled object kinds, Coin at 0 through Heart at 5.
/// </summary>
public enum PooledObjectType
{
	Coin,
	FloatingText,
	HealthGlobe,
	Soul,
	ZaerieExplosion,
	Heart
}
