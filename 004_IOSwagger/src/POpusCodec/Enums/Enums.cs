/*
 * Enumerations of codec settings, each with an explicit int value: bandwidth, channel count, frame
 * delay, forced channels, application type, sampling rate and signal hint.
 */
namespace POpusCodec.Enums
{
    public enum Bandwidth : int
    {
        Narrowband = 1101,
        Mediumband = 1102,
        Wideband = 1103,
        SuperWideband = 1104,
        Fullband = 1105
    }

    public enum Channels : int
    {
        Mono = 1,
        Stereo = 2
    }

    public enum Delay : int
    {
        /// <summary>
        /// Each value is twice the delay in milliseconds, so 2.5 ms becomes 5 and 60 ms becomes
        /// 120, and every value stays an integer.
        /// </summary>
        Delay2dot5ms = 5,
        Delay5ms = 10,
        Delay10ms = 20,
        Delay20ms = 40,
        Delay40ms = 80,
        Delay60ms = 120
    }

    public enum ForceChannels : int
    {
        NoForce = -1000,
        Mono = 1,
        Stereo = 2
    }

    public enum OpusApplicationType : int
    {
        Voip = 2048,
        Audio = 2049,
        RestrictedLowDelay = 2051
    }

    public enum SamplingRate : int
    {
        Sampling08000 = 8000,
        Sampling12000 = 12000,
        Sampling16000 = 16000,
        Sampling24000 = 24000,
        Sampling48000 = 48000
    }

    public enum SignalHint : int
    {
        Auto = -1000,
        Voice = 3001,
        Music = 3002
    }
}
