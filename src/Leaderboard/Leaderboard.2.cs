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
        NoConnection,
        InvalidResponse,
        InvalidJSON
    }
}
