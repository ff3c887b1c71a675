/*
 * Times a span of code from construction to Stop, and can print the calling method and the elapsed
 * milliseconds to the console.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Shared.Managers
{
    public class Profiler
    {
        private Stopwatch mSw;

        public Profiler()
        {
            mSw = Stopwatch.StartNew();
        }

        public void Stop( bool writeToConsole = false )
        {
            var stackTrace = new StackTrace(true);
            var stackFrames = stackTrace.GetFrames();

            if (stackFrames.Count() > 1)
            {
                // Frame 0 is Stop itself, so frame 1 is its caller; the line number reads 0 when
                // no symbol file is found.
                var sourceStackFrame = stackFrames[1];
                if (writeToConsole)
                {
                    Console.WriteLine("On line {0}: '{1}'", sourceStackFrame.GetFileLineNumber(), sourceStackFrame.GetMethod());
                }
            }

            mSw.Stop();

            if (writeToConsole)
            {
                Console.WriteLine("Time: " + mSw.ElapsedMilliseconds);
            }
        }

        public TimeSpan GetElapsed()
        {
            // After Stop this value stays fixed; before Stop it keeps growing.
            return mSw.Elapsed;
        }
    }
}
