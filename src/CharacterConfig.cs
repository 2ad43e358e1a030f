/// <summary>
/// A character table row; a nonzero characterLock marks it locked.
/// </summary>
public class CharacterConfig
{
    public string characterID;
    public string characterName;
    public int characterLock;
}
