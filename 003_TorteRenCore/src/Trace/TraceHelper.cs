/*
 * Builds readable method and type names for trace output, including generic type names without
 * their backtick suffix.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace TorteRen.Core.Trace
{
    public static class TraceHelper
    {
        public static string GetCallFct()
        {
            var sf = new StackTrace();
            // Frame 0 is GetCallFct itself and frame 1 its caller, so frame 2 is the method that
            // called the caller.
            var method = sf.GetFrame(2).GetMethod();
            if (method.ReflectedType == null)
            {
                // Falls back to the declaring type, and to the module name joined with "#" when
                // there is no type.
                return method.DeclaringType == null
                    ? $"{method.Module}#{method.Name}"
                    : $"{GetFormattedName(method.DeclaringType)}.{method.Name}";
            }

            return $"{GetFormattedName(method.ReflectedType)}.{method.Name}";
        }

        public static string GetFormattedName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }

            // List`1 over int becomes "List<Int32>". Arguments are not formatted recursively, so
            // nested generics keep their backtick names.
            var tickIndex = type.Name.IndexOf('`');
            var name = tickIndex < 0 ? type.Name : type.Name.Substring(0, tickIndex);
            return name + "<" + string.Join(",", type.GetGenericArguments().Select(x => x.Name).ToArray()) + ">";
        }
    }
}
