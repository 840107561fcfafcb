// Stand-in for Unity's bridge to the native Android activity that hosts the ad SDKs
// (AndroidJavaClass, AndroidJavaObject). The ad network is not rebuilt: Call prints the method and
// its arguments, and the answers come back as typed native messages (the player's `send`).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Dispose() { }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[native] " + methodName + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
    }
}
