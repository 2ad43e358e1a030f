public class GameConfig
{
    public const int START_COIN = 100;
    public const string SHARE_SUBJECT = "My new look";
    public const string SHARE_TITLE = "Share your look";
    public const string SHARE_MESSAGE = "Look at the outfit I made!";

    /// <summary>
    /// Hands the picture and the texts to the phone's share sheet.
    /// </summary>
    public static void ShareImage(string _path, string _subject, string _title, string _message)
    {
        ShareSheet.Share(_path, _subject, _title, _message);
    }
}
