/// <summary>
/// Lifecycle states of a request, with IDLE as the zero default.
/// </summary>
public enum RequestState
{
    IDLE,
    PENDING,
    PAUSED,
    CANCELLED,
    DONE,
}
