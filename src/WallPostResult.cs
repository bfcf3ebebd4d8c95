/// <summary>
/// Two-state result value, with success as the default zero value.
/// </summary>
public enum WallPostResult
{
    success,
    failed
}
