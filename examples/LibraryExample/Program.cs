/*
 * Runs the speech library twice after CALLANIXInit and the rate, volume and voice calls: the first
 * text plays until synthCheck returns 0, and the second is paused, resumed and then stopped, with
 * waits between the steps. synthCheck is printed after each step, and snythEnd(0) is called last.
 */
using System;
using System.Threading;

namespace LibraryExample
{
    /// <summary>Calls the CALLANIX library as its caller would and prints synthCheck (0 ready, 1 speaking, 2 paused).</summary>
    class Program
    {
        static void Check(string step)
        {
            Console.WriteLine(step + ": synthCheck = " + CALLANIX.CALLANIX.synthCheck());
        }

        static void Main(string[] args)
        {
            CALLANIX.CALLANIX.CALLANIXInit();
            CALLANIX.CALLANIX.synthRate(2);
            CALLANIX.CALLANIX.synthVolume(80);
            CALLANIX.CALLANIX.synthVoice(2);
            CALLANIX.CALLANIX.CALLANIXSay("Hello from the speech library.");
            Check("say");
            // Blocks until synthCheck reports 0, polling every 100 ms, so the second run starts
            // only after the first.
            while (CALLANIX.CALLANIX.synthCheck() != 0)
                Thread.Sleep(100);
            Check("done");

            CALLANIX.CALLANIX.synthVoice(1);
            CALLANIX.CALLANIX.CALLANIXSay("This longer text is paused, resumed and then stopped. " +
                "It goes on for a while, so that there is time to hear each step.");
            Check("say");
            CALLANIX.CALLANIX.synthPause();
            Check("pause");
            Thread.Sleep(1000);
            Check("paused 1 s later");
            CALLANIX.CALLANIX.synthResume();
            Check("resume");
            Thread.Sleep(2000);
            CALLANIX.CALLANIX.synthStop();
            Check("stop");
            CALLANIX.CALLANIX.snythEnd(0);
        }
    }
}
