/*
 * Reads command-line options, turns the given text into WAV audio with the Windows speech
 * synthesizer, and then writes it to a file or plays it. Main parses the options, checks the text
 * and picks the engine. It then blocks on SpeakOneCoreAsync, which synthesizes the audio, may cut
 * it to a time limit, and writes or plays the bytes. Any error in synthesis or output becomes exit
 * code 1.
 */
using System;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using Windows.Media.SpeechSynthesis;
using Windows.Storage.Streams;
using System.IO;


class Program
{
    static int Main(string[] args)
    {
        string engine = "onecore";
        string voice = "";
        int volume = 100;
        string text = "";
        string file = "";
        int maxSeconds = 0;

        // Each option consumes the next argument, so an option given last is ignored, as are
        // unknown options.
        for (int i = 0; i < args.Length; i++)
        {
            // Option names are matched case-insensitively. A non-numeric value for --volume or
            // --maxsec makes int.Parse throw here, before the try block.
            switch (i + 1 < args.Length ? args[i].ToLower() : "")
            {
                case "--engine": engine = args[++i].ToLower(); break;
                case "--voice": voice = args[++i]; break;
                case "--volume": volume = int.Parse(args[++i]); break;
                case "--text": text = args[++i]; break;
                case "--file": file = args[++i]; break;
                case "--maxsec": maxSeconds = int.Parse(args[++i]); break;
            }
        }

        // Text that is empty or only whitespace exits with code 1 before any synthesis.
        if (string.IsNullOrWhiteSpace(text))
        {
            Console.WriteLine("No text provided!");
            return 1;
        }

        try
        {
            if (engine == "onecore")
            {
                // Wait blocks until synthesis and output finish, and exceptions from the task
                // arrive wrapped in an AggregateException.
                SpeakOneCoreAsync(text, voice, volume, file, maxSeconds).Wait();
            }
            else
            {
                Console.WriteLine("Engine must be sapi5 or onecore");
                return 1;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.Message);
            return 1;
        }

        return 0;
    }

    static async Task SpeakOneCoreAsync(string text, string voice, int volume, string filePath, int maxSeconds)
    {
        var synth = new SpeechSynthesizer();
        if (!string.IsNullOrEmpty(voice))
            synth.Voice = SpeechSynthesizer.AllVoices.FirstOrDefault(v => v.DisplayName == voice) ?? synth.Voice;

        var stream = await synth.SynthesizeTextToStreamAsync(text);
        var reader = new DataReader(stream.GetInputStreamAt(0));
        // The whole stream is loaded into the reader's buffer before it is copied out.
        await reader.LoadAsync((uint)stream.Size);
        var bytes = new byte[stream.Size];
        reader.ReadBytes(bytes);

        // maxSeconds support (estimate byte duration, assuming 16kHz/16bit mono ~32KB/sec)
        if (maxSeconds > 0)
        {
            // The limit counts the header bytes too, so 3 seconds gives 96000 bytes.
            int maxBytes = 32000 * maxSeconds;
            if (bytes.Length > maxBytes)
            {
                // For a 96000-byte cut, the sizes written are 95992 and 95956.
                Array.Resize(ref bytes, maxBytes);
                // The 44-byte header's RIFF and data sizes follow the cut.
                BitConverter.GetBytes(maxBytes - 8).CopyTo(bytes, 4);
                BitConverter.GetBytes(maxBytes - 44).CopyTo(bytes, 40);
            }
        }

        // Save/play file (we'll just write a WAV temp for reliability)
        if (!string.IsNullOrEmpty(filePath))
        {
            // FileMode.Create replaces any existing file at this path.
            using var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
            await fs.WriteAsync(bytes, 0, bytes.Length);
        }
        else
        {
            // The ".wav" suffix goes on a new name, so the zero-length file made by
            // GetTempFileName is deleted.
            var emptyFile = Path.GetTempFileName();
            var tempFile = emptyFile + ".wav";
            File.Delete(emptyFile);
            using (var fs = new FileStream(tempFile, FileMode.Create, FileAccess.Write))
            {
                await fs.WriteAsync(bytes, 0, bytes.Length);
            }
            // Play
            try
            {
                using (var player = new SoundPlayer(tempFile))
                {
                    // PlaySync returns only when playback ends, so the finally block deletes the
                    // file after it has played, or after a playback error.
                    player.PlaySync();
                }
            }
            finally
            {
                File.Delete(tempFile);
            }
        }
    }
}
