/// <summary>
/// A clothing category row; its trimmed name is the sprite folder under cloths.
/// </summary>
public class ComponentConfig
{
    public string componentID;
    public string componentName;
    public int componentPriority;
    public int componentLock;
}
