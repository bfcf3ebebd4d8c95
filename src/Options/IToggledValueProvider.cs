/*
 * Value provider that also lists every value it can switch between.
 */
using System.Collections.Generic;

namespace Options
{
    public interface IToggledValueProvider<T> : IValueProvider<T>
    {
        List<T> AllValues { get; }
    }
}
