// Stand-in for the Unity engine (not Unity's code): the Java side is the device, which is not rebuilt; a call is logged and kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        // Each call as "class.method(arg, arg)", in order.
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("AndroidJavaClass " + call);
            calls.Add(call);
        }
    }
}
