/*
 * Two enums: a loading status with three states, and four error kinds.
 */
namespace Leaderboard
{
    public enum Status
    {
        Loading,
        Ready,
        Error
    }

    public enum Error
    {
        None,
        NoConnection,
        InvalidResponse,
        InvalidJSON
    }
}
