/// <summary>
/// One item in a category; smallCDPath names its small picture in that folder.
/// </summary>
public class ComponentDetailConfig
{
    public string componentDetailID;
    public string componentID;
    public string componentDetailName;
    public string componentDetailPath;
    public string smallCDPath;
    public int componentLock;
}
