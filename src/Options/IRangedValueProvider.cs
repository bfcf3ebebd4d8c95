/*
 * Value provider that also exposes lower and upper bounds.
 */
namespace Options
{
    public interface IRangedValueProvider<T> : IValueProvider<T>
    {
        T Min { get; }
        T Max { get; }
    }
}
