/// <summary>
/// Grammatical number and gender of an item's name in Brazilian Portuguese.
/// </summary>
public interface IPTBRItem
{
	PTBRItemSingularity PTBRSingularity { get; }
	PTBRItemGender PTBRGender { get; }
}
