// Stand-in helper shared by the speech stand-ins in stubs/ (WinRT, Microsoft.Speech, System.Speech,
// Microsoft.CognitiveServices.Speech): synthesises with espeak-ng and plays through aplay, so the
// sound goes to ALSA's default device.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Espeak
{
    /// <summary>One line of `espeak-ng --voices`.</summary>
    public class EspeakVoice
    {
        public string Language { get; set; }
        /// <summary>'M' or 'F', as espeak-ng lists it.</summary>
        public char Gender { get; set; }
        public string Name { get; set; }
        /// <summary>The identifier espeak-ng takes with -v.</summary>
        public string Identifier { get; set; }
    }

    public static class EspeakNg
    {
        static List<EspeakVoice> voices;

        /// <summary>The installed voices, read once from `espeak-ng --voices`.</summary>
        public static IList<EspeakVoice> Voices()
        {
            if (voices != null) return voices;
            var list = new List<EspeakVoice>();
            var lines = Run("espeak-ng", new[] { "--voices" }, null).Item2.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                var f = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 5) continue;
                var g = f[2].Split('/');
                list.Add(new EspeakVoice
                {
                    Language = f[1],
                    Gender = g.Length > 1 && g[1] == "F" ? 'F' : 'M',
                    Name = f[3].Replace('_', ' '),
                    Identifier = f[1]
                });
            }
            return voices = list;
        }

        /// <summary>
        /// Speaks text into WAV bytes (22050 Hz mono 16-bit, 44-byte header with the true sizes). voice is an espeak-ng -v identifier,
        /// speed words per minute (espeak-ng's default is 175), amplitude 0..200 (default 100).
        /// </summary>
        public static byte[] Synthesize(string text, string voice = null, int speed = 175, int amplitude = 100)
        {
            var args = new List<string> { "--stdout", "-s", speed.ToString(), "-a", amplitude.ToString() };
            if (!string.IsNullOrEmpty(voice)) { args.Add("-v"); args.Add(voice); }
            args.Add("--");
            args.Add(text ?? "");
            var result = Run("espeak-ng", args, null);
            var wav = result.Item1;
            if (wav.Length == 0)
                throw new InvalidOperationException("espeak-ng failed: " + result.Item3.Trim());
            // espeak-ng streams with open-ended sizes; a finished WAV carries its real ones.
            BitConverter.GetBytes(wav.Length - 8).CopyTo(wav, 4);
            BitConverter.GetBytes(wav.Length - 44).CopyTo(wav, 40);
            return wav;
        }

        /// <summary>Starts aplay on the WAV bytes; the returned process ends when the sound has played.</summary>
        public static Process StartPlay(byte[] wav)
        {
            var psi = new ProcessStartInfo("aplay", "-q -")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            var p = Process.Start(psi);
            p.ErrorDataReceived += (s, e) => { };
            p.BeginErrorReadLine();
            Task.Run(() =>
            {
                try
                {
                    p.StandardInput.BaseStream.Write(wav, 0, wav.Length);
                    p.StandardInput.Close();
                }
                catch (IOException) { /* aplay was stopped */ }
            });
            return p;
        }

        /// <summary>Plays the WAV bytes and returns when the sound has played.</summary>
        public static void Play(byte[] wav)
        {
            using (var p = StartPlay(wav))
                p.WaitForExit();
        }

        /// <summary>Sends a signal (STOP, CONT, TERM) to a running player.</summary>
        public static void Signal(Process p, string signal)
        {
            try
            {
                if (p == null || p.HasExited) return;
                using (var kill = Process.Start(new ProcessStartInfo("kill", "-" + signal + " " + p.Id) { UseShellExecute = false }))
                    kill.WaitForExit();
            }
            catch (InvalidOperationException) { /* already gone */ }
        }

        static Tuple<byte[], string, string> Run(string file, IEnumerable<string> args, byte[] input)
        {
            var psi = new ProcessStartInfo(file, JoinArgs(args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            using (var ms = new MemoryStream())
            {
                var err = p.StandardError.ReadToEndAsync();
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                var bytes = ms.ToArray();
                return Tuple.Create(bytes, System.Text.Encoding.UTF8.GetString(bytes), err.Result);
            }
        }

        static string JoinArgs(IEnumerable<string> args)
        {
            var parts = new List<string>();
            foreach (var a in args)
                parts.Add("\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            return string.Join(" ", parts);
        }
    }
}
