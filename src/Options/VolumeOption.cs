/*
 * Each subclass passes a PlayerPrefs key and a channel. The constructor pushes the stored value to
 * that channel, so creating the option restores the saved volume at once.
 */
using UnityEngine;

namespace Options
{
    // A volume from 0 to 1, kept in PlayerPrefs and given to its audio channel when set and when created.
    public abstract class VolumeOption : IRangedValueProvider<float>
    {
        private readonly string key;
        private readonly Channel.Identifier channel;

        protected VolumeOption(string key, Channel.Identifier channel)
        {
            this.key = key;
            this.channel = channel;
            Apply();
        }

        public float Min
        {
            get { return 0f; }
        }

        public float Max
        {
            get { return 1f; }
        }

        public float Value
        {
            // A key never set reads as full volume, 1.
            get { return PlayerPrefs.GetFloat(key, 1f); }
            set
            {
                PlayerPrefs.SetFloat(key, value);
                Apply();
            }
        }

        /// <summary>
        /// The method form of the Value setter: it saves, then applies.
        /// </summary>
        public void Set(float value)
        {
            Value = value;
        }

        private void Apply()
        {
            Channel.GetChannel(channel).Volume = Value;
        }
    }
}
