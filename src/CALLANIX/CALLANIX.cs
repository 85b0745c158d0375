using System.Speech.Synthesis;

namespace CALLANIX
{
    /// <summary>
    /// Static facade over one shared SpeechSynthesizer; CALLANIXInit must run before any other member,
    /// or synth is null and the calls throw.
    /// </summary>
    public class CALLANIX
    {
        public static SpeechSynthesizer synth { get; set; }
        public static double CALLANIXSay(string vSay)
        {
            synth.SetOutputToDefaultAudioDevice();
            // Speak a string.  
            if (synth.State == SynthesizerState.Ready)
            {
                // SpeakAsync returns at once, so while speech plays State is Speaking and later
                // CALLANIXSay calls are dropped, yet still return 1.
                synth.SpeakAsync(vSay);
            }
            return 1;
        }
        public static double synthCheck()
        {
            // Casts the SynthesizerState enum, so callers get 0 for Ready, 1 for Speaking and 2
            // for Paused.
            return (double)synth.State;
        }
        public static void CALLANIXInit()
        {
            synth = new SpeechSynthesizer();
        }
        public static double synthStop()
        {
            synth.SpeakAsyncCancelAll();
            return 1;
        }
        public static double synthPause()
        {
            synth.Pause();
            return 1;
        }
        public static double synthResume()
        {
            synth.Resume();
            return 1;
        }
        public static double synthRate(double newRate) 
        {
            // Bounds are exclusive, so -10 and 10 are ignored; a fraction is truncated, 3.7
            // becomes 3.
            if (newRate > -10 && newRate < 10)
            {
                synth.Rate = (int)newRate;
            }
            return 1;
        }
        public static double synthVolume(double newVol) 
        {
            // Both ends are included, so 0 mutes and 100 is full volume.
            if (newVol >= 0 && newVol <= 100)
            {
                synth.Volume = (int)newVol;
            }
            return 1;
        }
        public static double synthVoice(double gender) 
        {
            if (gender == 1)
            {
                synth.SelectVoiceByHints(VoiceGender.Male);
            }
            if (gender == 2)
            {
                synth.SelectVoiceByHints(VoiceGender.Female);
            }
            return 1;
        }
        public static double snythEnd(double newVol) 
        {
            synth.Dispose();
            return 1;
        }

    }
}
