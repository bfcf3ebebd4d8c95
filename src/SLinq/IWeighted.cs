/*
 * Contract for items that expose a read-only float weight.
 */
namespace SLinq
{
    public interface IWeighted
    {
        float weight { get; }
    }
}
