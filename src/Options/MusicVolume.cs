/*
 * Music volume, saved under "music_volume" and applied to the MUSIC channel.
 */
namespace Options
{
    public class MusicVolume : VolumeOption
    {
        public MusicVolume() : base("music_volume", Channel.Identifier.MUSIC)
        {
        }
    }
}
