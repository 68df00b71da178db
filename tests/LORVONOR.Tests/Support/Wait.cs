using System;
using System.Threading;
using Xunit;

namespace LORVONOR.Tests.Support
{
    internal static class Wait
    {
        /// <summary>Polls the condition until it holds; fails the test after the timeout.</summary>
        public static void Until(Func<bool> condition, int timeoutMs, string what)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }
    }
}
