/// <summary>
/// The three menu screens, in the order the scene lists them.
/// </summary>
public enum ItemMenuType
{
    TM_SL_CHARACTER,
    TM_GAME_PLAY_1,
    TM_GAME_END
}
