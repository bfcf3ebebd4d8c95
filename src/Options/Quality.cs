using System;
using System.Collections.Generic;
using UnityEngine;

namespace Options
{
    // Graphics quality: "high" is the engine's best quality level, "low" its fastest. A change takes the
    // level at once; ApplyExpensive also makes the changes that stall a frame (the loading screen calls it).
    public class Quality : IToggledValueProvider<string>
    {
        private const string KEY = "quality";

        private List<string> values = new List<string> { "high", "low" };

        public event Action<string> onValueChanged;

        public Quality()
        {
            Apply(false);
        }

        public List<string> AllValues
        {
            get { return values; }
        }

        public string Value
        {
            get { return PlayerPrefs.GetString(KEY, "high"); }
            set
            {
                PlayerPrefs.SetString(KEY, value);
                Apply(false);

                if (onValueChanged != null)
                    onValueChanged(value);
            }
        }

        public void ApplyExpensive()
        {
            Apply(true);
        }

        private void Apply(bool expensive)
        {
            QualitySettings.SetQualityLevel(Value == "high" ? QualitySettings.names.Length - 1 : 0, expensive);
        }
    }
}
