/// <summary>
/// An enum declared with no named members.
/// </summary>
public enum ComponentType
{
}
