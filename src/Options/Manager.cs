using System;
using System.Collections.Generic;

namespace Options
{
    // The game's options, one shared instance of each kind. An option keeps its value in PlayerPrefs,
    // so a newly created one has the value that was last set.
    public static class Manager
    {
        private static Dictionary<Type, object> options = new Dictionary<Type, object>();

        public static T Get<T>() where T : new()
        {
            object option;

            if (!options.TryGetValue(typeof(T), out option))
            {
                option = CreateOption<T>();
                options[typeof(T)] = option;
            }

            return (T)option;
        }

        public static T CreateOption<T>() where T : new()
        {
            return new T();
        }
    }
}
