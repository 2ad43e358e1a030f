/// <summary>
/// Which dialog button was pressed; it is passed to the callback.
/// </summary>
public enum ResultOption
{
    DR_YES,
    DR_NO
}
