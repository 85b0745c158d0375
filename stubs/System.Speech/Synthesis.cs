// Stand-in for System.Speech.Synthesis: SpeakAsync synthesises with espeak-ng in the background and
// plays through aplay to ALSA's default device; Pause and Resume stop and continue aplay.
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Espeak;

namespace System.Speech.Synthesis
{
    public enum SynthesizerState { Ready, Speaking, Paused }

    public enum VoiceGender { NotSet, Male, Female, Neutral }

    public class SpeechSynthesizer : IDisposable
    {
        readonly object gate = new object();
        int job;            // bumped by each SpeakAsync and by SpeakAsyncCancelAll
        bool speaking, paused;
        Process player;
        string voice;       // null: espeak-ng's default voice

        /// <summary>-10..10; 0 is espeak-ng's 175 words per minute, each 10 steps a factor of 3.</summary>
        public int Rate { get; set; }
        /// <summary>0..100, espeak-ng's amplitude.</summary>
        public int Volume { get; set; } = 100;

        public SynthesizerState State
        {
            get { lock (gate) return paused ? SynthesizerState.Paused : speaking ? SynthesizerState.Speaking : SynthesizerState.Ready; }
        }

        /// <summary>The only output here is ALSA's default device.</summary>
        public void SetOutputToDefaultAudioDevice() { }

        /// <summary>Female speaks with espeak-ng's "f3" variant, any other gender with the default voice.</summary>
        public void SelectVoiceByHints(VoiceGender gender)
        {
            voice = gender == VoiceGender.Female ? "en+f3" : null;
        }

        /// <summary>Returns at once; one text at a time (a new one replaces what is speaking).</summary>
        public void SpeakAsync(string textToSpeak)
        {
            SpeakAsyncCancelAll();
            int id, speed = (int)(175 * Math.Pow(3, Rate / 10.0)), amplitude = Volume;
            string v = voice;
            lock (gate) { id = job; speaking = true; }
            Task.Run(() =>
            {
                var wav = EspeakNg.Synthesize(textToSpeak, v, speed, amplitude);
                Process p;
                lock (gate)
                {
                    while (paused && id == job) Monitor.Wait(gate);
                    if (id != job) return;
                    p = player = EspeakNg.StartPlay(wav);
                }
                p.WaitForExit();
                lock (gate) if (id == job) { speaking = false; player = null; }
            });
        }

        public void SpeakAsyncCancelAll()
        {
            lock (gate)
            {
                job++;
                speaking = false;
                EspeakNg.Signal(player, "TERM");
                EspeakNg.Signal(player, "CONT");
                player = null;
                Monitor.PulseAll(gate);
            }
        }

        public void Pause()
        {
            lock (gate) { paused = true; EspeakNg.Signal(player, "STOP"); }
        }

        public void Resume()
        {
            lock (gate) { paused = false; EspeakNg.Signal(player, "CONT"); Monitor.PulseAll(gate); }
        }

        public void Dispose() { SpeakAsyncCancelAll(); }
    }
}
