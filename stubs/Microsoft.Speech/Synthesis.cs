// Stand-in for Microsoft.Speech.Synthesis: the installed voices are espeak-ng's, and speech goes
// to ALSA's default device (espeak-ng's WAV played with aplay).
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Espeak;

namespace Microsoft.Speech.Synthesis
{
    public class PromptBuilder
    {
        internal readonly StringBuilder Text = new StringBuilder();
        public PromptBuilder(CultureInfo culture) { }
        public void StartSentence() { }
        public void AppendText(string textToSpeak) { Text.Append(textToSpeak); }
        public void EndSentence() { Text.Append(". "); }
    }

    public class VoiceInfo
    {
        public string Name { get; internal set; }
        public CultureInfo Culture { get; internal set; }
        internal string Identifier;
    }

    public class InstalledVoice
    {
        public VoiceInfo VoiceInfo { get; internal set; }
    }

    public class SpeechSynthesizer : IDisposable
    {
        InstalledVoice voice;

        /// <summary>espeak-ng's voices whose language .NET knows as a culture.</summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            var list = new Collection<InstalledVoice>();
            foreach (var v in EspeakNg.Voices())
            {
                CultureInfo culture;
                try { culture = CultureInfo.CreateSpecificCulture(v.Language); }
                catch (Exception) { continue; } // unknown to .NET (Mono may also throw NotImplementedException)
                list.Add(new InstalledVoice { VoiceInfo = new VoiceInfo { Name = v.Name, Culture = culture, Identifier = v.Identifier } });
            }
            return new ReadOnlyCollection<InstalledVoice>(list);
        }

        public void SelectVoice(string name)
        {
            voice = GetInstalledVoices().FirstOrDefault(v => v.VoiceInfo.Name == name)
                ?? throw new ArgumentException("No installed voice is named " + name);
        }

        /// <summary>The only output here is ALSA's default device.</summary>
        public void SetOutputToDefaultAudioDevice() { }

        public void Speak(PromptBuilder promptBuilder)
        {
            EspeakNg.Play(EspeakNg.Synthesize(promptBuilder.Text.ToString(), voice?.VoiceInfo.Identifier));
        }

        public void Dispose() { }
    }
}
