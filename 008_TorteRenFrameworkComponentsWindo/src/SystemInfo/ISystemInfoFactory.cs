/*
 * Internal contract for fetching one ComponentInfo by element name, or all of them.
 */
using System;
using System.Collections.Generic;
using TorteRen.Framework.DataInfo.Object;

namespace TorteRen.Framework.Components.Windows.SystemInfo
{
    internal interface ISystemInfoFactory
    {
        ComponentInfo GetComponent(String elementName);
        IEnumerable<ComponentInfo> GetComponents();
    }
}
