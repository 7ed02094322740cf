// Stand-in for UnityEngine's AndroidJavaClass and AndroidJavaObject: the device's Java side. Each
// call prints `[android] CLASS.METHOD(ARGUMENTS)` and returns a stand-in object or a default value.
// The storage-permission plug-in answers PermissionCheck on the next frame, as a Unity Android
// plug-in does through UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            Print("<init>", args);
        }

        protected AndroidJavaObject(string className, bool quiet)
        {
            m_className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            if (methodName == "getPackageName" && typeof(T) == typeof(string))
            {
                return (T)(object)Application.identifier;
            }
            // Other calls run no Java. An AndroidJavaObject result is a new silent object named
            // after the method, a string result is null, and any other result is the default
            // value.
            return Result<T>(methodName, null);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print(methodName, args);
            AndroidPlugins.OnCallStatic(m_className, methodName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return Result<T>(methodName, null);
        }

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine("[android] " + m_className + "." + fieldName);
            // A static field read as a string gives the field's own name, not a value from Java.
            return Result<T>(fieldName, fieldName);
        }

        static T Result<T>(string memberName, string text)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(memberName, true);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)text;
            }
            return default(T);
        }

        void Print(string methodName, object[] args)
        {
            List<string> parts = new List<string>();
            if (args != null)
            {
                foreach (object arg in args)
                {
                    AndroidJavaObject obj = arg as AndroidJavaObject;
                    string part = obj != null ? obj.m_className : Convert.ToString(arg, CultureInfo.InvariantCulture);
                    parts.Add(part == null ? "null" : part.Replace("\n", "\\n"));
                }
            }
            Console.WriteLine("[android] " + m_className + "." + methodName + "(" + string.Join(", ", parts) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }

    internal static class AndroidPlugins
    {
        const string PermissionPlugin = "com.zenderex.androidnativeplugin.AndroidNativeActivity";
        static readonly List<int> s_permissionChecks = new List<int>();

        internal static void OnCallStatic(string className, string methodName)
        {
            if (className == PermissionPlugin && methodName == "PermissionCheck")
            {
                s_permissionChecks.Add(Time.frameCount);
            }
        }

        internal static void Step()
        {
            for (int i = 0; i < s_permissionChecks.Count; i++)
            {
                if (s_permissionChecks[i] >= Time.frameCount)
                {
                    continue;
                }
                s_permissionChecks.RemoveAt(i--);
                GameObject target = GameObject.Find("AndroidNativeManager");
                if (target != null)
                {
                    target.SendMessage("PermissionRequestCallbackInternal", Engine.PermissionDenied ? "PERMISSION_DENIED" : "PERMISSION_GRANTED");
                }
            }
        }

        internal static void Reset()
        {
            s_permissionChecks.Clear();
        }
    }
}
