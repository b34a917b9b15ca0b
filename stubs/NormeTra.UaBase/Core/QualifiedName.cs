// Stand-in for the OPC UA SDK (NormeTra.UaBase): QualifiedName, a browse name with its namespace index and the text form "2:Name".
using System;
using System.Runtime.Serialization;
using System.Globalization;
using System.Text;

namespace NormeTra.UaBase
{
    [DataContract(Namespace = Namespaces.OpcUaXsd)]
    public class QualifiedName : IComparable, IFormattable, ICloneable
    {
        public static readonly QualifiedName Null = new QualifiedName();

        public QualifiedName()
        {
        }

        public QualifiedName(string name) : this(name, 0)
        {
        }

        public QualifiedName(string name, ushort namespaceIndex)
        {
            Name = name;
            NamespaceIndex = namespaceIndex;
        }

        [DataMember(Order = 2)]
        public string Name { get; private set; }

        [DataMember(Order = 1)]
        public ushort NamespaceIndex { get; private set; }

        public static bool IsNull(QualifiedName value)
        {
            return (object)value == null || (value.NamespaceIndex == 0 && string.IsNullOrEmpty(value.Name));
        }

        public override bool Equals(object obj)
        {
            QualifiedName other = obj as QualifiedName;
            if ((object)other == null)
            {
                return IsNull(this) && (obj == null || (obj is string && ((string)obj).Length == 0));
            }
            return NamespaceIndex == other.NamespaceIndex && string.Equals(Name ?? string.Empty, other.Name ?? string.Empty, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() ^ NamespaceIndex;
        }

        public int CompareTo(object obj)
        {
            QualifiedName other = obj as QualifiedName;
            if ((object)other == null)
            {
                return IsNull(this) ? 0 : 1;
            }
            if (NamespaceIndex != other.NamespaceIndex)
            {
                return NamespaceIndex.CompareTo(other.NamespaceIndex);
            }
            return string.CompareOrdinal(Name, other.Name);
        }

        public static bool operator ==(QualifiedName value1, QualifiedName value2)
        {
            if ((object)value1 == null)
            {
                return IsNull(value2);
            }
            return value1.Equals(value2);
        }

        public static bool operator !=(QualifiedName value1, QualifiedName value2)
        {
            return !(value1 == value2);
        }

        public static implicit operator QualifiedName(string name)
        {
            return new QualifiedName(name);
        }

        public object Clone()
        {
            return this;
        }

        public string Format()
        {
            if (NamespaceIndex == 0)
            {
                return Name ?? string.Empty;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", NamespaceIndex, Name);
        }

        public override string ToString()
        {
            return Format();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (!string.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }
            return Format();
        }

        public static QualifiedName Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Null;
            }
            // "2:Name" carries namespace index 2; text without a numeric prefix is a name in namespace 0.
            int index = text.IndexOf(':');
            ushort namespaceIndex;
            if (index > 0 && ushort.TryParse(text.Substring(0, index), NumberStyles.None, CultureInfo.InvariantCulture, out namespaceIndex))
            {
                return new QualifiedName(text.Substring(index + 1), namespaceIndex);
            }
            return new QualifiedName(text);
        }

        public static QualifiedName Parse(string text, StringTable currentTable, StringTable targetTable)
        {
            QualifiedName name = Parse(text);
            if (name.NamespaceIndex == 0 || currentTable == null || targetTable == null)
            {
                return name;
            }
            int index = currentTable.TranslateIndex(name.NamespaceIndex, targetTable);
            if (index < 0)
            {
                throw new StatusException(StatusCodes.BadBrowseNameInvalid, string.Concat("Cannot find matching namespace index in target table for: ", text));
            }
            return new QualifiedName(name.Name, (ushort)index);
        }
    }
}
