// Stand-in for the phone's share sheet, a device feature: it says what it was handed.
using System.IO;
using UnityEngine;

public static class ShareSheet
{
    public static void Share(string _path, string _subject, string _title, string _message)
    {
        Debug.Log("Share sheet: " + _path + (File.Exists(_path) ? " (exists)" : " (missing)") + ", subject \"" + _subject + "\", title \"" + _title + "\", message \"" + _message + "\"");
    }
}
