// Replacement for the Boo runtime (Boo.Lang), which is not served: the one conversion that decompiled
// UnityScript calls.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>The value when it already is of the type, else converted to it; a value that can't be
        /// converted throws as a failed cast does.</summary>
        public static object Coerce(object value, Type type)
        {
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }
}
