// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (not the real engine): no Java runtime; each call is written to StandIn.AndroidDevice.Calls, and an object result stands for the object the call returned.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // What this object stands for: a class name, or the call that returned it.
        internal readonly string javaName;

        internal AndroidJavaObject(string javaName)
        {
            this.javaName = javaName;
        }

        public void Call(string methodName, params object[] args)
        {
            StandIn.AndroidDevice.Record(javaName, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            string call = StandIn.AndroidDevice.Record(javaName, methodName, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.StandIn
{
    // Stand-in only: the calls made on the Android stand-in, e.g. "com.x.Sdk.getInstance()" then "com.x.Sdk.getInstance().onHide()".
    public static class AndroidDevice
    {
        public static readonly List<string> Calls = new List<string>();

        internal static string Record(string target, string methodName, object[] args)
        {
            string call = target + "." + methodName + "(" + string.Join(", ", args) + ")";
            lock (Calls)
            {
                Calls.Add(call);
            }
            return call;
        }
    }
}
