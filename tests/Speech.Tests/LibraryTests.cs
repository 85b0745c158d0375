/*
 * Calls the CALLANIX library in this process and tracks its state through synthCheck: 0 when
 * ready, 1 while speaking and 2 while paused. Init runs once per test after HOME is set, and
 * Dispose ends the synth before deleting the sink.
 */
using System;
using System.Linq;
using System.Threading;
using Espeak;
using Xunit;
using Lib = CALLANIX.CALLANIX;

namespace Speech.Tests
{
    /// <summary>
    /// The CALLANIX library called in this process, as its caller does. The file sink takes sound
    /// faster than real time, so the states are checked on a long text that takes espeak-ng a while.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        readonly Sink sink = new Sink();
        static readonly string Long = string.Concat(Enumerable.Repeat("The quick brown fox jumps over the lazy dog. ", 60));

        public LibraryTests()
        {
            // HOME must point at the sink before Init so in-process ALSA finds the .asoundrc.
            Environment.SetEnvironmentVariable("HOME", sink.Home);
            Lib.CALLANIXInit();
        }

        public void Dispose()
        {
            Lib.snythEnd(0);
            sink.Dispose();
        }

        static void WaitReady()
        {
            // Polls at most 300 times at 50 ms, which is about 15 seconds, until the state returns
            // to 0.
            for (int i = 0; i < 300 && Lib.synthCheck() != 0; i++)
                Thread.Sleep(50);
        }

        [Fact]
        public void SaySpeaksInTheBackgroundAndDropsTextWhileSpeaking()
        {
            Assert.Equal(1, Lib.CALLANIXSay("Hello there"));
            Assert.Equal(1, Lib.synthCheck());
            // This text arrives while speech is still running, so it is dropped and only Hello
            // there is heard.
            Lib.CALLANIXSay("Something else");
            WaitReady();

            Assert.Equal(0, Lib.synthCheck());
            Assert.True(sink.Heard(EspeakNg.Synthesize("Hello there")));
        }

        [Fact]
        public void PauseHoldsTheSoundResumeLetsItOnAndStopEndsIt()
        {
            Lib.CALLANIXSay(Long);
            Lib.synthPause();
            Assert.Equal(2, Lib.synthCheck());
            Thread.Sleep(1000);
            Assert.Equal(2, Lib.synthCheck());
            // While paused, nothing has reached the sink even after a second.
            Assert.Empty(sink.Played);

            Lib.synthResume();
            Assert.Equal(1, Lib.synthCheck());
            WaitReady();
            Assert.True(sink.Heard(EspeakNg.Synthesize(Long)));

            // The file is deleted so the stop check starts from an empty sink.
            System.IO.File.Delete(sink.File);
            Lib.CALLANIXSay(Long);
            Lib.synthStop();
            Assert.Equal(0, Lib.synthCheck());
            Thread.Sleep(1000);
            Assert.Empty(sink.Played);
        }

        [Theory]
        [InlineData(10, 101, 0, true)]
        [InlineData(-10, 100, 1, true)]
        [InlineData(9.5, 0, 0, false)]
        [InlineData(0, 99, 0, false)]
        [InlineData(0, 0, 2, false)]
        public void RateAndVolumeOutsideTheirBoundsAreIgnoredAndGenderChangesTheVoice(double rate, double volume, double gender, bool sameAsDefault)
        {
            Lib.synthRate(rate);
            Lib.synthVolume(volume);
            Lib.synthVoice(gender);
            Lib.CALLANIXSay("Hello");
            WaitReady();

            Assert.Equal(sameAsDefault, sink.Heard(EspeakNg.Synthesize("Hello")));
        }
    }
}
