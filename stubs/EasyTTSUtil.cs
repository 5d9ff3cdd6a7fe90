// Stand-in for the EasyTTS plug-in (the device's text-to-speech): prints the line that would be
// spoken, with the volume, rate and pitch it would be spoken with.
using System;
using System.Globalization;

public static class EasyTTSUtil
{
    public static void SpeechAdd(string text, float volume, float rate, float pitch)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Spoken: {0} (volume {1}, rate {2}, pitch {3})", text, volume, rate, pitch));
    }
}
