/*
 * Voice volume, saved under "voice_volume" and applied to the VOICES channel.
 */
namespace Options
{
    public class VoiceVolume : VolumeOption
    {
        public VoiceVolume() : base("voice_volume", Channel.Identifier.VOICES)
        {
        }
    }
}
