/*
 * Contract for an object that reports validity and holds a settable error message.
 */
namespace GameLocalizer
{
    public interface IHandle
    {
        bool isValid { get; }
        bool hasError { get; }
        string error { get; }
        void SetError(string error);
    }
}
