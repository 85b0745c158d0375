using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Speech.Tests
{
    /// <summary>A temp HOME whose .asoundrc sends ALSA's default device to a file.</summary>
    class Sink : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "speech-" + Guid.NewGuid().ToString("N"));
        public string File => Path.Combine(Home, "played.wav");

        public Sink()
        {
            Directory.CreateDirectory(Home);
            System.IO.File.WriteAllText(Path.Combine(Home, ".asoundrc"),
                "pcm.!default { type file; slave.pcm \"null\"; file \"" + File + "\"; format \"wav\" }\n");
        }

        public void Dispose() => Directory.Delete(Home, true);

        /// <summary>The sound data the device received, empty when nothing was played.</summary>
        public byte[] Played => System.IO.File.Exists(File) ? System.IO.File.ReadAllBytes(File).Skip(44).ToArray() : new byte[0];

        /// <summary>
        /// Whether the device received the WAV's sound: both agree as far as both go, and at least half
        /// of it came (aplay pads the end with silence, Mono's SoundPlayer drops its last part-buffer).
        /// </summary>
        public bool Heard(byte[] wav)
        {
            byte[] played = Played, data = wav.Skip(44).ToArray();
            int n = Math.Min(played.Length, data.Length);
            return n > 0 && n >= data.Length / 2 && played.Take(n).SequenceEqual(data.Take(n));
        }
    }
}
