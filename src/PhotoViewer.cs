using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Its content is the pictures that the end screen saved, ScreenN.PNG under persistentDataPath.
/// </summary>
public class PhotoViewer : MonoSingleton<PhotoViewer>
{
    public List<string> photoPaths;

    public void OnLoadContent()
    {
        photoPaths = Directory.GetFiles(Application.persistentDataPath, "Screen*.PNG").ToList();
    }
}
