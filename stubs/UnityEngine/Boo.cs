// Stand-in for the Unity engine (not Unity itself): the runtime helpers of its Boo and UnityScript
// compilers that the converted scripts call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, int rhs) { return lhs + rhs; }

        /// <summary>Any boxed number, as an int.</summary>
        public static int UnboxInt32(object value) { return Convert.ToInt32(value); }
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
    }
}
