using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Speech.Synthesis;
using System.Globalization;

namespace Callanix
{
    class Program
    {
        /// <summary>
        /// Reads the first argument aloud and exits. Running it with no argument throws before any
        /// synthesizer is created.
        /// </summary>
        static void Main(string[] args)
        {
            // Initialize a builder
            PromptBuilder promptBuilder = new PromptBuilder(CultureInfo.CurrentCulture);
           
            // Add Text to Prompt
            promptBuilder.StartSentence();
            // Only the first argument is spoken, so a multi-word text must be passed as one quoted
            // argument.
            promptBuilder.AppendText(args[0]);
            promptBuilder.EndSentence();

            // Initialize a new instance of the SpeechSynthesizer.
            SpeechSynthesizer synth = new SpeechSynthesizer();

            // Get the installed voices.
            ReadOnlyCollection<InstalledVoice> voices = synth.GetInstalledVoices();

            // No voice selected yet
            InstalledVoice voice = null;

            // With no installed voices nothing is spoken, and the synthesizer is still disposed
            // below.
            if (voices != null && voices.Count > 0)
            {
                // Determine the first voice that matches our current culture
                voice = voices.Where(x => x.VoiceInfo.Culture.Equals(CultureInfo.CurrentUICulture)).FirstOrDefault();

                // If we didn't find one, fallback to the first voice in the collection
                if (voice == null)
                {
                    // The collection is non-empty here, so this never yields null and selecting
                    // the voice below is safe.
                    voice = voices.FirstOrDefault();
                }

                // Finally, explicitly set the voice and speak
                synth.SelectVoice(voice.VoiceInfo.Name);

                // Configure the audio output. 
                synth.SetOutputToDefaultAudioDevice();

                // Speak a string synchronously using the default voice. 
                synth.Speak(promptBuilder);
            }

            // Dispose synth prior to exiting our application
            synth.Dispose();
        }
    }
}
