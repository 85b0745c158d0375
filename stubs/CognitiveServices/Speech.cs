// Stand-in for Microsoft.CognitiveServices.Speech: its cloud service can't be reached, so the
// text is spoken by espeak-ng in the language the voice name starts with (es-MX-DaliaNeural
// speaks Spanish). Without an AudioConfig the sound goes to the default audio device; a WAV file
// output is finished (its header's sizes written) only when it is disposed.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Espeak;
using Microsoft.CognitiveServices.Speech.Audio;

namespace Microsoft.CognitiveServices.Speech
{
    public enum SpeechSynthesisOutputFormat
    {
        Raw16Khz16BitMonoPcm, Raw24Khz16BitMonoPcm, Raw48Khz16BitMonoPcm, Raw8Khz16BitMonoPcm,
        Riff16Khz16BitMonoPcm, Riff24Khz16BitMonoPcm, Riff48Khz16BitMonoPcm, Riff8Khz16BitMonoPcm
    }

    public class SpeechConfig
    {
        internal SpeechSynthesisOutputFormat Format = SpeechSynthesisOutputFormat.Riff24Khz16BitMonoPcm;

        public string SpeechSynthesisVoiceName { get; set; }

        /// <summary>Nothing is sent anywhere, so the key and region are not used.</summary>
        public static SpeechConfig FromSubscription(string subscriptionKey, string region)
        {
            return new SpeechConfig();
        }

        public void SetSpeechSynthesisOutputFormat(SpeechSynthesisOutputFormat format)
        {
            Format = format;
        }
    }

    public class SpeechSynthesizer : IDisposable
    {
        readonly SpeechConfig config;
        readonly AudioConfig audio;

        public SpeechSynthesizer(SpeechConfig config) : this(config, null) { }

        public SpeechSynthesizer(SpeechConfig config, AudioConfig audioConfig)
        {
            this.config = config;
            audio = audioConfig;
        }

        /// <summary>The task ends when the sound has played or the file is written.</summary>
        public Task SpeakTextAsync(string text)
        {
            var voice = config.SpeechSynthesisVoiceName;
            var format = config.Format;
            return Task.Run(() =>
            {
                // Riff formats, and sound for the device, get a WAV header; Raw formats none.
                var header = audio == null || format.ToString().StartsWith("Riff");
                var wav = Convert(EspeakNg.Synthesize(text, EspeakVoice(voice)), format, header);
                if (audio == null)
                    EspeakNg.Play(wav);
                else
                    audio.Write(wav, header);
            });
        }

        /// <summary>Closes the audio output, which finishes its file.</summary>
        public void Dispose()
        {
            audio?.Dispose();
        }

        // "es-MX-DaliaNeural" gives espeak-ng's "es-mx" where installed, else "es".
        static string EspeakVoice(string name)
        {
            var parts = (name ?? "").ToLowerInvariant().Split('-');
            var langs = EspeakNg.Voices().Select(v => v.Language).ToList();
            var full = parts.Length > 1 ? parts[0] + "-" + parts[1] : parts[0];
            return langs.Contains(full) ? full : langs.Contains(parts[0]) ? parts[0] : null;
        }

        // Resamples espeak-ng's 16-bit mono WAV to the format's rate, with a WAV header of the
        // true sizes when asked for one.
        static byte[] Convert(byte[] wav, SpeechSynthesisOutputFormat format, bool header)
        {
            var name = format.ToString();
            int rate = int.Parse(Regex.Match(name, @"\d+").Value) * 1000, src = BitConverter.ToInt32(wav, 24);
            int n = (int)((wav.Length - 44L) / 2 * rate / src);
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            if (header)
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                w.Write(36 + n * 2);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(rate);
                w.Write(rate * 2);
                w.Write((short)2);
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(n * 2);
            }
            for (int i = 0; i < n; i++)
                w.Write(wav, 44 + (int)((long)i * src / rate) * 2, 2);
            return ms.ToArray();
        }
    }
}

namespace Microsoft.CognitiveServices.Speech.Audio
{
    public class AudioConfig : IDisposable
    {
        string file;
        byte[] finished;    // the whole WAV as Convert made it, written out by Dispose

        public static AudioConfig FromWavFileOutput(string filename)
        {
            return new AudioConfig { file = filename };
        }

        // Until Dispose the file holds the sound with a RIFF header's sizes still 0, as a file being
        // written does.
        internal void Write(byte[] wav, bool header)
        {
            finished = wav;
            var written = (byte[])wav.Clone();
            if (header) { Array.Clear(written, 4, 4); Array.Clear(written, 40, 4); }
            File.WriteAllBytes(file, written);
        }

        public void Dispose()
        {
            if (finished != null) File.WriteAllBytes(file, finished);
            finished = null;
        }
    }
}
