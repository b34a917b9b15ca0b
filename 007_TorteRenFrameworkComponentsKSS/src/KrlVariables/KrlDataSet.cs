/*
 * Groups KRL variable descriptions under one data address, which the shared KRL source profile
 * builds from the full path; the variable list starts empty and can be filled or replaced.
 */
using System.Collections.Generic;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataInfo.Variable;

namespace TorteRen.Framework.Components.KSS.KrlVariables
{
    public class KrlDataSet
    {
        public KrlDataSet(string fullPath)
        {
            Address = KrlVariableSourceProfile.Instance.CreateAddress(fullPath);
            Variables = new List<KrlVariableDataInfo>();
        }

        public DataAddress Address { get; }

        public string Description { get; set; }

        public List<KrlVariableDataInfo> Variables { get; set; }
    }
}
