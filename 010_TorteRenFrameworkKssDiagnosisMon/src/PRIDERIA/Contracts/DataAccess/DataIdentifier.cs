/*
 * Serves as a key for a data point in contract data. Two identifiers are equal when both name and
 * path match, ignoring case, and the hash code agrees with that equality, so identifiers can key
 * dictionaries and sets.
 */
using System;
using System.Runtime.Serialization;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DataAccess
{
    /// <summary>Identifies a data point by its name and the path of its data source; equal when both match, ignoring case.</summary>
    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class DataIdentifier : IEquatable<DataIdentifier>
    {
        public DataIdentifier(string name, string path)
        {
            Name = name;
            Path = path;
        }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string Path { get; set; }

        public bool Equals(DataIdentifier other)
        {
            return other != null &&
                   string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(Path, other.Path, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataIdentifier);
        }

        public override int GetHashCode()
        {
            // Both parts hash case-insensitively, so identifiers that Equals treats as equal hash
            // alike. A null part hashes as an empty string, so a null and an empty name hash the
            // same yet are not equal.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? "") ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Path ?? "");
        }
    }
}
