/*
 * Maps each interpreter type to its position in program info data.
 */
namespace TorteRen.Framework.Components.KSS.TaskControl.Implementation
{
    using Types;

    public static class InterpreterHelper
    {
        /// <summary>
        /// `Robot` gives 0 and `Submit` gives 1, and `SubExt1` through `SubExt7` follow in order as
        /// 2 through 8; for example, `SubExt4` returns 5.
        /// </summary>
        public static int GetProgInfoIndex(InterpreterTypes interpreterType)
        {
            switch (interpreterType)
            {
                case InterpreterTypes.Robot:   return 0;
                case InterpreterTypes.Submit:  return 1;
                case InterpreterTypes.SubExt1: return 2;
                case InterpreterTypes.SubExt2: return 3;
                case InterpreterTypes.SubExt3: return 4;
                case InterpreterTypes.SubExt4: return 5;
                case InterpreterTypes.SubExt5: return 6;
                case InterpreterTypes.SubExt6: return 7;
                case InterpreterTypes.SubExt7: return 8;
                // Any other value also yields 0, so it reads the same slot as `Robot`.
                default: return 0;
            }
        }
    }
}
