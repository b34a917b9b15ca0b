/*
 * Stands in for the controller's monitoring service with a fixed table of diagnosis sources, so
 * the repository can run without that service. GetDataSources lists each table entry under the
 * diagnosis root. GetDataPoints maps a source path back to its entry and generates Count numbered
 * points for it. ReadData answers each identifier with the constant 17 or a 'Not Found' error. All
 * three methods share one path scheme, the root followed directly by the entry's Name, and Dispose
 * only raises the IsDisposed flag that the repository checks before creating a new facade.
 */
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Facade;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.Monitoring;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.Implementation
{
    // Needed for tryOut without real OnlineService 
    public class TestMonitoringFacade : IMonitoringFacade, IDisposable
    {
        #region Testdata

        /// <summary>
        /// One entry per fake source. Name is the lookup key for every method, Count is how many
        /// points GetDataPoints generates, and Group and DisplayName are copied into the source
        /// description. Entries with Count 0, such as 'NGSharedODiag' and 'ApplGateAgent', are
        /// listed as sources but have no points and read as not found. Several entries share a
        /// DisplayName, such as the 'Motion driver' ones, but their names differ, so the repository
        /// keeps each source.
        /// </summary>
        private readonly Description[] testData =
        {
            new Description{ Count = 5, DisplayName = "System manager", Group = "", Name = "SysManDiag", },
            new Description{ Count = 0, DisplayName = "NG shared", Group = "", Name = "NGSharedODiag", },
            new Description{ Count = 19, DisplayName = "NG shared channel", Group = "NGSharedODiag", Name = "NGSharedODiagChan#1", },
            new Description{ Count = 19, DisplayName = "NG shared channel", Group = "NGSharedODiag", Name = "NGSharedODiagChan#2", },
            new Description{ Count = 3, DisplayName = "Cabinet controller", Group = "", Name = "DiagCabCtrl", },
            new Description{ Count = 10, DisplayName = "EtherCat", Group = "", Name = "Overview", },
            new Description{ Count = 28, DisplayName = "LANDALIA Controller Bus", Group = "Overview", Name = "KCB - Masterstack", },
            new Description{ Count = 5, DisplayName = "Distributed Clock Master", Group = "Overview", Name = "DCM", },
            new Description{ Count = 24, DisplayName = "LANDALIA Operator Panel", Group = "Overview", Name = "SYS-X42 - Masterstack", },
            new Description{ Count = 24, DisplayName = "LANDALIA System Bus", Group = "Overview", Name = "SYS-X48 - Masterstack", },
            new Description{ Count = 0, DisplayName = "Network system", Group = "", Name = "ApplGateAgent", },
            new Description{ Count = 5, DisplayName = "Motion driver", Group = "", Name = "NextGen", },
            new Description{ Count = 33, DisplayName = "LANDALIA Extension Bus", Group = "Overview", Name = "SYS-X44 - Masterstack", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-X44", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-X42", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-X48", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-RT", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "Service", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#1", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-AUTO", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "SYS-NRT", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "KLI", },
            new Description{ Count = 10, DisplayName = "Network interface", Group = "ApplGateAgent", Name = "VxWin VNET", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#2", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#3", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#4", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#5", },
            new Description{ Count = 25, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenAxis#6", },
            new Description{ Count = 6, DisplayName = "Motion driver", Group = "NextGen", Name = "NextGenSupply#1", },
            new Description{ Count = 10, DisplayName = "EtherCAT I/O driver", Group = "", Name = "ECatIO", },
            new Description{ Count = 7, DisplayName = "EtherCAT I/O driver", Group = "ECatIO", Name = "SYS-X44_VARAN1", },
            new Description{ Count = 12, DisplayName = "Extension Bus (SYS-X44) - PROFIBUS master", Group = "ECatIO", Name = "SYS-X44_PB-Master1", },
            new Description{ Count = 5, DisplayName = "Extension Bus (SYS-X44) PROFIBUS Slave", Group = "ECatIO", Name = "SYS-X44_PB-Slave1", },
            new Description{ Count = 9, DisplayName = "EtherCAT I/O driver", Group = "ECatIO", Name = "SYS-X44_EL6692_PRIM1", },
            new Description{ Count = 9, DisplayName = "EtherCAT I/O driver", Group = "ECatIO", Name = "SYS-X44_EL6692_SEC1", },
            new Description{ Count = 17, DisplayName = "Interbus driver", Group = "", Name = "IBusDrv", },
            new Description{ Count = 27, DisplayName = "LANDALIA.RS232", Group = "", Name = "RS232", },
            new Description{ Count = 4, DisplayName = "Controller module", Group = "", Name = "CFDiag", },
            new Description{ Count = 112, DisplayName = "KRC", Group = "", Name = "KRC-IO", },
            new Description{ Count = 13, DisplayName = "KRC", Group = "KRC-IO", Name = "KRC-Interpreter", },
            new Description{ Count = 4, DisplayName = "KRC", Group = "KRC-IO", Name = "KRC-Memory", },
            new Description{ Count = 14, DisplayName = "Safety controller", Group = "", Name = "HnfHlp", },
            new Description{ Count = 85, DisplayName = "ProConOS", Group = "", Name = "ProConOS", },
            new Description{ Count = 7, DisplayName = "ProConOS-PDD", Group = "ProConOS", Name = "ProConOS-PDD", },
            new Description{ Count = 15, DisplayName = "ProConOS network communication", Group = "ProConOS", Name = "ProConOS-NetComm", },
            new Description{ Count = 8, DisplayName = "Profinet IO Driver", Group = "", Name = "PNIODriver", },
            new Description{ Count = 23, DisplayName = "Motherboard driver", Group = "", Name = "MainBoardDrv", },
            new Description{ Count = 32, DisplayName = "Profinet Controller Stack", Group = "PNIODriver", Name = "PNIO-CTRL", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200-1", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200-2", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-2", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-3", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-old", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "murr-1", },
            new Description{ Count = 4, DisplayName = "Bus process data image", Group = "HnfHlp", Name = "Controllerbus", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "murr-iol", },
            new Description{ Count = 2, DisplayName = "Device", Group = "Controllerbus", Name = "LANDALIA Power Pack 2 Achsen (KPP2)", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "mvk-mpnio-v30", },
            new Description{ Count = 3, DisplayName = "Device", Group = "Controllerbus", Name = "LANDALIA Servo Pack (KSP)", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "im151-3pn-v6.1", },
            new Description{ Count = 3, DisplayName = "Device", Group = "Controllerbus", Name = "LANDALIA Servo Pack (KSP)_1", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "il-pac-1", },
            new Description{ Count = 33, DisplayName = "Device", Group = "Controllerbus", Name = "Resolver Digital Converter (RDC)", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "il-pac-2", },
            new Description{ Count = 1, DisplayName = "Bus process data image", Group = "HnfHlp", Name = "Systembus X42", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-tosh-1", },
            new Description{ Count = 9, DisplayName = "Device", Group = "Systembus X42", Name = "Box 2 (SION-KCP)", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-tosh-2", },
            new Description{ Count = 1, DisplayName = "Bus process data image", Group = "HnfHlp", Name = "Systembus X48", },
            new Description{ Count = 16, DisplayName = "Profinet Device", Group = "PNIODriver", Name = "et200s-pt-docken", },
            new Description{ Count = 5, DisplayName = "Device", Group = "Systembus X48", Name = "CIB Safety Module (SION-CIB)", },
            new Description{ Count = 65, DisplayName = "Profinet Device Stack", Group = "PNIODriver", Name = "PNIO-DEV", },
            new Description{ Count = 1, DisplayName = "Bus process data image", Group = "HnfHlp", Name = "Profinet", },
            new Description{ Count = 32, DisplayName = "PROFIenergy", Group = "PNIODriver", Name = "PROFIenergy", },
            new Description{ Count = 114, DisplayName = "Device", Group = "Profinet", Name = "ProfiNet Device", },
            new Description{ Count = 4, DisplayName = "Transfer application", Group = "", Name = "TransferAppIO" },
        };
        /// <summary>
        /// Because this is a value type, FirstOrDefault on the table returns a default entry with a
        /// null Name when nothing matches, which is why the lookups test Name for null.
        /// </summary>
        private struct Description
        {
            public int Count;
            public string DisplayName;
            public string Group;
            public string Name;
        }
        
        #endregion

        /// <summary>
        /// Holds the same root string the repository queries, and every generated source and point
        /// carries it as its path prefix.
        /// </summary>
        private const string RootPath = @"krc.diag:\SystemDiagnosisManager\";

        /// <summary>
        /// Expects a path made of the root plus a source name, which the repository builds from a
        /// source's Path and Name. For example, 'krc.diag:\SystemDiagnosisManager\DCM' gives the
        /// name 'DCM', whose entry has Count 5, so five points named '1' to '5' are returned.
        /// </summary>
        public IList<DataPointDescription> GetDataPoints(string sourcePath)
        {
            // A path outside the root, compared ignoring case, yields an empty list rather than an
            // error.
            if (!sourcePath.StartsWith(RootPath, StringComparison.OrdinalIgnoreCase))
                return new List<DataPointDescription>();
            // The rest of the path after the root must equal an entry Name apart from case; a
            // trailing separator or a deeper path finds nothing.
            string name = sourcePath.Substring(RootPath.Length);
            var data = testData.FirstOrDefault(description => description.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            // No match, or a Count of 0, gives an empty list.
            if (data.Name == null || data.Count == 0)
                return new List<DataPointDescription>();

            DataPointDescription[] retValue = new DataPointDescription[data.Count];
            for (var n = 0; n < data.Count; n++)
            {
                // All points of one source share the DisplayName 'testPoint_' plus the source
                // name, so whenever Count is above 1 the repository's CreateUniqueDisplayNames
                // appends '#' and the point name, giving 'testPoint_DCM#1' and so on. Path holds
                // the source path, which is what ReadData later uses to find the entry.
                retValue[ n ] = new DataPointDescription
                {
                    DisplayName = "testPoint_"+name, Name = (n+1).ToString(), Path = sourcePath, Type = PRIDERIA.Contracts.Monitoring.ValueType.Int,
                    Quantity = PhysicalQuantity.Current, ScaleFactor = 1,
                };                
            }
            return retValue;
        }

        /// <summary>
        /// Answers only for the diagnosis root itself. The filter is compared ignoring case after
        /// trailing '/' and '\' are trimmed from it and the trailing '\' from the root, so
        /// 'krc.diag:\SystemDiagnosisManager' also matches with '/' or '\' on its end. A null,
        /// empty or other filter gives an empty list.
        /// </summary>
        public IList<DataSourceDescription> GetDataSources(string filter)
        {
            if (String.IsNullOrEmpty(filter) || 
                filter.TrimEnd('/', '\\').Equals(RootPath.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase) == false)
                return new List<DataSourceDescription>();

            // Each entry becomes a source whose Path is the root, which already ends in '\', so
            // the repository builds the point id as the root plus Name without adding a separator.
            return testData.Select(description => new DataSourceDescription
            {
                DisplayName = description.DisplayName, Name = description.Name, Group = description.Group, Path = RootPath,
            }).ToList();
        }

        /// <summary>
        /// Returns one DataValue per identifier, in the same order. The lookup uses the
        /// identifier's Path, which for generated points is the source path, so all points of a
        /// known source read the same value and the point Name plays no part.
        /// </summary>
        public IList<DataValue> ReadData([NotNull] IList<DataIdentifier> dataIdentifiers)
        {
            if (dataIdentifiers == null)
            {
                throw new ArgumentNullException(nameof(dataIdentifiers));
            }
            var retValue = new DataValue[dataIdentifiers.Count];
            for (var n = 0; n < dataIdentifiers.Count; n++)
            {
                var id = dataIdentifiers[n];
                // Takes the rest of the path after the root as the source name without checking
                // the prefix, so it expects the path to begin with the root; in the repository,
                // any exception thrown here reaches the caller as BadDataUnavailable.
                var name = id.Path.Substring(RootPath.Length);
                var data = testData.FirstOrDefault(description => description.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                // An unknown source, or one with Count 0, gets an error entry with code -2 and
                // 'Not Found' instead of values, so one bad identifier does not fail the whole
                // read.
                if (data.Name == null || data.Count == 0)
                    retValue[ n ] = new DataValue
                    {
                        Identifier = id, 
                        Error = new MessageInfo(ExceptionSource.Functionally, -2)
                        {
                            Message = "Not Found",
                        }
                    };
                else
                    retValue[ n ] =  new DataValue
                    {
                        Identifier = id, Values = new TimestampedValue[]
                        {
                            new TimestampedValue
                            {
                               // A single sample with the fixed value 17 and the current UTC time.
                               Value = 17, Timestamp = DateTime.UtcNow
                            }
                        }
                    };
            }
            return retValue;
        }

        /// <summary>
        /// Becomes true only through Dispose. The methods here do not check it, so a disposed
        /// instance still answers calls, and only the repository's checks act on it.
        /// </summary>
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
