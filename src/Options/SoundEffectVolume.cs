/*
 * Sound effect volume, saved under "sfx_volume" and applied to the SFX channel.
 */
namespace Options
{
    public class SoundEffectVolume : VolumeOption
    {
        public SoundEffectVolume() : base("sfx_volume", Channel.Identifier.SFX)
        {
        }
    }
}
