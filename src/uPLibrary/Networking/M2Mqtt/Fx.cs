using System.Threading;

namespace uPLibrary.Networking.M2Mqtt
{
    /// <summary>
    /// Class for additional function
    /// </summary>
    public class Fx
    {
        /// <summary>
        /// Helper method for starting thread
        /// </summary>
        public static void StartThread(ThreadStart threadStart)
        {
            // Each call creates and starts a new dedicated thread; no reference to it is kept.
            var thread = new Thread(threadStart);
            thread.Start();
        }

        public static void SleepThread(int millisecondsTimeout)
        {
            Thread.Sleep(millisecondsTimeout);
        }
    }
}
