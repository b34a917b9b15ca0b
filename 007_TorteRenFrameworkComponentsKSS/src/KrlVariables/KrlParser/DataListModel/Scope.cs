/*
 * Scope of a definition: global when flagged so or when its module reports global. A null module
 * counts as not global.
 */
using System.Diagnostics;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
    [DebuggerDisplay("IsGlobal={IsGlobal} {Module,nq}")]
    public struct Scope
    {
        private bool isGlobal;

        public bool IsGlobal
        {
            get { return (Module?.IsGlobal ?? false) || isGlobal; }
            set => isGlobal = value;
        }

        public ModuleScope Module { get; set; }
    }
}
