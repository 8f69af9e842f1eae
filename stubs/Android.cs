// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI,
// AndroidJNIHelper). The phone's Java side, with its sign-in, leaderboard, share and ad services,
// is not rebuilt: each call the scripts make is recorded and printed, so a run shows what the game
// asked of the phone.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One call made through the bridge.</summary>
    public sealed class AndroidCall
    {
        public string className, method;
        public object[] args;
        public override string ToString() => $"{className}.{method}({string.Join(", ", args.Select(a => a is Array arr ? "[" + string.Join(", ", arr.Cast<object>()) + "]" : a))})";
    }

    public static class AndroidBridge
    {
        public static readonly List<AndroidCall> calls = new List<AndroidCall>();
        static readonly List<object> handles = new List<object>();

        internal static void Record(string className, string method, object[] args)
        {
            var call = new AndroidCall { className = className, method = method, args = args };
            calls.Add(call);
            Console.WriteLine("bridge: " + call);
        }

        internal static IntPtr Handle(object target)
        {
            handles.Add(target);
            return new IntPtr(handles.Count);
        }

        internal static object Resolve(IntPtr handle) => handles[(int)handle - 1];
    }

    public delegate void AndroidJavaRunnable();

    public struct jvalue
    {
        public IntPtr l;
    }

    public class AndroidJavaObject
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        /// <summary>runOnUiThread runs its runnable at once, as the UI thread would.</summary>
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread" && args.Length == 1 && args[0] is AndroidJavaRunnable run) run();
            else AndroidBridge.Record(className, methodName, args);
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);
        public IntPtr GetRawClass() => AndroidBridge.Handle(className);
        public IntPtr GetRawObject() => AndroidBridge.Handle(this);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr ConvertToJNIArray(Array array) => AndroidBridge.Handle(array);
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName) => AndroidBridge.Handle(methodName);
    }

    public static class AndroidJNI
    {
        public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            var target = (AndroidJavaObject)AndroidBridge.Resolve(obj);
            AndroidBridge.Record(target.className, (string)AndroidBridge.Resolve(methodID), args.Select(a => AndroidBridge.Resolve(a.l)).ToArray());
        }
    }
}
