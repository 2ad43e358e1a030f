/// <summary>
/// Whether the dialog shows Yes only, or both Yes and No.
/// </summary>
public enum DialogOption
{
    DO_YES,
    DO_YES_NO
}
