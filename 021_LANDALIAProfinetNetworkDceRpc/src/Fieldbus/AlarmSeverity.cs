// LANDALIA.Fieldbus.Core.Base: the severity a fieldbus diagnosis reports.
namespace LANDALIA.Fieldbus.Core.Base
{
    public enum AlarmSeverity
    {
        OK,
        Warning,
        Error
    }
}
