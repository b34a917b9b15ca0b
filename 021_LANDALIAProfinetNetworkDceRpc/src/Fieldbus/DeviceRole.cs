// LANDALIA.Fieldbus.Core.Base: the role of a PROFINET station, bits as in the PROFINET DCP DeviceRoleDetails.
using System;

namespace LANDALIA.Fieldbus.Core.Base
{
    [Flags]
    public enum DeviceRole
    {
        Device = 0x01,
        Controller = 0x02,
        Supervisor = 0x08
    }
}
