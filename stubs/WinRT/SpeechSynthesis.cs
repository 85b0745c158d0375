// Stand-in for WinRT's Windows.Media.SpeechSynthesis: voices are espeak-ng's, and the stream holds
// espeak-ng's WAV.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Espeak;

namespace Windows.Media.SpeechSynthesis
{
    /// <summary>
    /// Wraps espeak-ng's voices and WAV bytes; unlike WinRT, synthesis returns a Task rather than
    /// an IAsyncOperation, and GetInputStreamAt returns a .NET Stream.
    /// </summary>
    public class VoiceInformation
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
    }

    public class SpeechSynthesisStream
    {
        readonly byte[] wav;
        public SpeechSynthesisStream(byte[] wav) { this.wav = wav; }
        public ulong Size => (ulong)wav.Length;
        public Stream GetInputStreamAt(ulong position) => new MemoryStream(wav, (int)position, wav.Length - (int)position);
    }

    public class SpeechSynthesizer
    {
        public static IReadOnlyList<VoiceInformation> AllVoices =>
            EspeakNg.Voices().Select(v => new VoiceInformation { DisplayName = v.Name, Id = v.Identifier }).ToList();

        /// <summary>Null means espeak-ng's default voice.</summary>
        public VoiceInformation Voice { get; set; }

        public Task<SpeechSynthesisStream> SynthesizeTextToStreamAsync(string text)
        {
            return Task.Run(() => new SpeechSynthesisStream(EspeakNg.Synthesize(text, Voice?.Id)));
        }
    }
}
