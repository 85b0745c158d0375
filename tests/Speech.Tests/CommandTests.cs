/*
 * Runs the OneCore and Callanix programs under mono with a throwaway HOME whose ALSA default
 * device writes to a file. Results are checked against espeak-ng's own output, comparing only the
 * sound data past the 44-byte WAV header. Each test gets a new Sink, so the played file starts
 * absent.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Espeak;
using Xunit;

namespace Speech.Tests
{
    /// <summary>The OneCore and Callanix commands, run under mono as their users run them.</summary>
    public class CommandTests : System.IDisposable
    {
        static readonly string Bin = System.AppDomain.CurrentDomain.BaseDirectory;
        readonly Sink sink = new Sink();

        public void Dispose() => sink.Dispose();

        (int Code, string Output) Run(string exe, string lang, params string[] args)
        {
            // Each argument is wrapped in double quotes so text with spaces stays a single
            // argument.
            var psi = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = sink.Home
            };
            // HOME and the working folder both point at the sink so ALSA reads its .asoundrc and
            // plays into played.wav.
            psi.EnvironmentVariables["HOME"] = sink.Home;
            psi.EnvironmentVariables["LANG"] = lang;
            using (var p = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit so a full pipe cannot block the
                // child.
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        (int Code, string Output) OneCore(params string[] args) =>
            Run(Path.Combine(Bin, "OneCore.exe"), "C", args);

        string InHome(string name) => Path.Combine(sink.Home, name);

        const string Long = "Hola mundo, esta frase es bastante mas larga que el saludo y dura varios segundos.";

        [Fact]
        public void OneCoreWritesTheTextAsWav()
        {
            Assert.Equal(0, OneCore("--text", "Hola mundo", "--file", InHome("short.wav")).Code);
            OneCore("--text", Long, "--file", InHome("long.wav"));
            // With --maxsec 1 the long text is cut, which gives a fixed file length.
            OneCore("--text", Long, "--maxsec", "1", "--file", InHome("cut.wav"));

            var shortWav = File.ReadAllBytes(InHome("short.wav"));
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(shortWav, 0, 4));
            Assert.Equal(EspeakNg.Synthesize("Hola mundo").Skip(44), shortWav.Skip(44));
            Assert.True(new FileInfo(InHome("long.wav")).Length > shortWav.Length);
            Assert.Equal(32000, new FileInfo(InHome("cut.wav")).Length);
        }

        [Theory]
        [InlineData("Nope", null)]
        [InlineData("Spanish (Spain)", "es")]
        public void OneCorePicksTheVoiceByDisplayNameElseKeepsTheDefault(string voice, string identifier)
        {
            // Nope matches no display name, so the default voice is expected, with identifier
            // null.
            OneCore("--text", "Hola mundo", "--voice", voice, "--file", InHome("v.wav"));

            Assert.Equal(EspeakNg.Synthesize("Hola mundo", identifier).Skip(44), File.ReadAllBytes(InHome("v.wav")).Skip(44));
        }

        [Fact]
        public void OneCoreWithoutFilePlaysToTheDefaultDevice()
        {
            Assert.Equal(0, OneCore("--text", "Hola mundo").Code);

            Assert.True(sink.Heard(EspeakNg.Synthesize("Hola mundo")));
        }

        [Theory]
        [InlineData("", "No text provided!")]
        [InlineData("--text|hi|--engine|sapi5", "Engine must be sapi5 or onecore")]
        [InlineData("--text|hi|--file|missing/x.wav", "Error: ")]
        public void OneCoreRefuses(string args, string message)
        {
            // Splitting on '|' with empty entries removed turns "" into no arguments at all.
            var result = OneCore(args.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries));

            Assert.Equal(1, result.Code);
            Assert.StartsWith(message, result.Output);
            // A refused run plays nothing, so the sink file must not exist.
            Assert.False(File.Exists(sink.File));
        }

        [Theory]
        [InlineData("es_ES.UTF-8", "es")]
        [InlineData("C", null)]
        public void CallanixSpeaksWithTheUiCulturesVoiceElseTheFirst(string lang, string identifier)
        {
            // Callanix.exe is found by swapping tests/Speech.Tests for src/CALLANIX/Callanix in
            // the bin path, so both builds must share the same layout.
            Assert.Equal(0, Run(Path.Combine(Bin.Replace(Path.Combine("tests", "Speech.Tests"), Path.Combine("src", "CALLANIX", "Callanix")), "Callanix.exe"), lang, "Hola mundo").Code);

            // Under LANG=C no voice matches, so the first voice espeak-ng lists is expected.
            Assert.True(sink.Heard(EspeakNg.Synthesize("Hola mundo", identifier ?? EspeakNg.Voices()[0].Identifier)));
        }
    }
}
