/// <summary>
/// Pairs a character ID with a component detail ID.
/// </summary>
public class CharacterDetailConfig
{
    public string characterID;
    public string componentDetailID;
}
