/// <summary>
/// Indices into CharacterDataManager.characters, which follows this order.
/// </summary>
public enum CharacterNames
{
	Je,
	Emma,
	Gaz,
	Tim
}
