// Stand-in for Tamarin.Common.Waiter (Tamarin FirebaseX): a stand-in, not the real library.
// Until(condition) completes once the condition holds, checking it once per frame: the engine's main-thread
// SynchronizationContext runs the continuation after Task.Yield in the next frame.
using System;
using System.Threading.Tasks;

namespace Tamarin.Common
{
    public static class Waiter
    {
        public static async Task Until(Func<bool> condition)
        {
            while (!condition())
            {
                await Task.Yield();
            }
        }
    }
}
