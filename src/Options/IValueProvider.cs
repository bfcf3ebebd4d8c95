/*
 * Contract for a readable and writable value of type T.
 */
namespace Options
{
    public interface IValueProvider<T>
    {
        T Value { get; set; }
    }
}
