// Stand-in for Tamarin.Common.Singleton<T> (Tamarin FirebaseX): a stand-in, not the real library.
// One shared instance of T, created on first use.
using System;

namespace Tamarin.Common
{
    public static class Singleton<T> where T : class, new()
    {
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        public static T Instance
        {
            get { return instance.Value; }
        }
    }
}
