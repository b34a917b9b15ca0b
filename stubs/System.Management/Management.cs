// Stand-in for WMI (System.Management, which throws off Windows): WQL "SELECT props|* FROM class [WHERE p = v [AND ...]]"
// and class instances over the simulated host in windows-host.json ("wmi": namespace -> class -> key, property CIM
// types, instances; an association class lists [class, key, related class, related key]).
// Written from the callers in 008 (TorteRen.Framework.Components.Windows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using WindowsHostStandIn;

namespace System.Management
{
    public enum CimType
    {
        None = 0,
        SInt16 = 2,
        SInt32 = 3,
        Real32 = 4,
        Real64 = 5,
        String = 8,
        Boolean = 11,
        Object = 13,
        SInt8 = 16,
        UInt8 = 17,
        UInt16 = 18,
        UInt32 = 19,
        SInt64 = 20,
        UInt64 = 21,
        DateTime = 101,
        Reference = 102,
        Char16 = 103
    }

    public class ManagementException : SystemException
    {
        internal ManagementException(string message)
            : base(message)
        {
            ErrorInformation = new ManagementBaseObject("__ExtendedStatus", new[] { new PropertyData("Description", CimType.String, false, message) });
        }

        /// <summary>The __ExtendedStatus object of the failure.</summary>
        public ManagementBaseObject ErrorInformation { get; }
    }

    public class PropertyData
    {
        internal PropertyData(string name, CimType type, bool isArray, object value)
        {
            Name = name;
            Type = type;
            IsArray = isArray;
            Value = value;
        }

        public bool IsArray { get; }

        public string Name { get; }

        public CimType Type { get; }

        public object Value { get; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly IList<PropertyData> properties;

        internal PropertyDataCollection(IList<PropertyData> properties)
        {
            this.properties = properties;
        }

        public virtual PropertyData this[string propertyName] =>
            properties.FirstOrDefault(property => string.Equals(property.Name, propertyName, StringComparison.OrdinalIgnoreCase)) ?? throw new ManagementException("Not found");

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        internal ManagementBaseObject(string className, IList<PropertyData> properties)
        {
            ClassName = className;
            Properties = new PropertyDataCollection(properties);
        }

        public virtual PropertyDataCollection Properties { get; }

        internal string ClassName { get; }

        public object this[string propertyName] => Properties[propertyName].Value;

        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private readonly WmiClass wmiClass;

        internal ManagementObject(WmiClass wmiClass, IList<PropertyData> properties)
            : base(wmiClass.Name, properties)
        {
            this.wmiClass = wmiClass;
        }

        /// <summary>The objects of relatedClass that an association class of the namespace links to this object.</summary>
        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            string key = Convert.ToString(this[wmiClass.Key], CultureInfo.InvariantCulture);
            WmiClass related = WmiClass.Find(wmiClass.Namespace, relatedClass);
            var relatedKeys = wmiClass.Namespace.EnumerateObject()
                .Where(association => association.Value.TryGetProperty("associations", out _))
                .SelectMany(association => association.Value.GetProperty("associations").EnumerateArray().Select(link => link.EnumerateArray().Select(end => end.GetString()).ToArray()))
                .SelectMany(link => new[] { link, new[] { link[2], link[3], link[0], link[1] } })
                .Where(link => link[0] == wmiClass.Name && link[1] == key && string.Equals(link[2], related.Name, StringComparison.OrdinalIgnoreCase))
                .Select(link => link[3])
                .ToList();
            return new ManagementObjectCollection(related.Select(null, instance => relatedKeys.Contains(Convert.ToString(instance[related.Key], CultureInfo.InvariantCulture))));
        }
    }

    public class ManagementObjectCollection : IEnumerable, IDisposable
    {
        private readonly IList<ManagementBaseObject> objects;

        internal ManagementObjectCollection(IEnumerable<ManagementBaseObject> objects)
        {
            this.objects = objects.ToList();
        }

        public int Count => objects.Count;

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects.GetEnumerator());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly IEnumerator<ManagementBaseObject> inner;

            internal ManagementObjectEnumerator(IEnumerator<ManagementBaseObject> inner)
            {
                this.inner = inner;
            }

            public ManagementBaseObject Current => inner.Current;

            object IEnumerator.Current => Current;

            public bool MoveNext()
            {
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
            }

            public void Dispose()
            {
                inner.Dispose();
            }
        }
    }

    public class ManagementScope
    {
        public ManagementScope(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class ObjectQuery
    {
        public ObjectQuery(string query)
        {
            QueryString = query;
        }

        public virtual string QueryString { get; set; }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(?<properties>.+?)\s+from\s+(?<class>\w+)(\s+where\s+(?<where>.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex Condition = new Regex(@"^\s*(?<property>\w+)\s*(?<operator>=|<>|!=)\s*(?<value>'(?<text>(\\.|[^'\\])*)'|""(?<text>(\\.|[^""\\])*)""|\S+)\s*$", RegexOptions.Singleline);

        private readonly ManagementScope scope;

        public ManagementObjectSearcher(string queryString)
            : this(new ManagementScope(null), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(string scope, string queryString)
            : this(new ManagementScope(scope), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            Query = query;
        }

        public ObjectQuery Query { get; set; }

        /// <summary>Runs the query: the selected properties of the instances that meet every condition.</summary>
        public ManagementObjectCollection Get()
        {
            Match select = Select.Match(Query.QueryString ?? string.Empty);
            if (!select.Success)
            {
                throw new ManagementException("Invalid query");
            }

            WmiClass wmiClass = WmiClass.Find(WmiClass.FindNamespace(scope.Path), select.Groups["class"].Value);
            string[] selected = select.Groups["properties"].Value.Trim() == "*" ? null : select.Groups["properties"].Value.Split(',').Select(property => wmiClass.PropertyName(property.Trim())).ToArray();
            // Only WHERE clauses of =, <> or != comparisons joined by AND are parsed here. OR,
            // LIKE, IS NULL, ordering comparisons such as < and parentheses are all WQL on
            // Windows, but in this stub they throw ManagementException "Invalid query".
            var conditions = (select.Groups["where"].Success ? Regex.Split(select.Groups["where"].Value, @"\s+and\s+", RegexOptions.IgnoreCase) : Array.Empty<string>())
                .Select(text => Condition.Match(text))
                .Select(match => match.Success
                    ? (Property: wmiClass.PropertyName(match.Groups["property"].Value), Equal: match.Groups["operator"].Value == "=", Value: match.Groups["text"].Success ? Regex.Unescape(match.Groups["text"].Value) : match.Groups["value"].Value)
                    : throw new ManagementException("Invalid query"))
                .ToList();
            return new ManagementObjectCollection(wmiClass.Select(selected, instance => conditions.All(condition =>
                string.Equals(Convert.ToString(instance[condition.Property], CultureInfo.InvariantCulture), condition.Value, StringComparison.OrdinalIgnoreCase) == condition.Equal)));
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string path;

        /// <summary>path: [\\server\namespace:]class; either slash separates.</summary>
        public ManagementClass(string path)
        {
            this.path = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            string[] parts = path.Replace('/', '\\').Split(':');
            WmiClass wmiClass = WmiClass.Find(WmiClass.FindNamespace(parts.Length > 1 ? parts[0] : null), parts[parts.Length - 1].Trim('\\'));
            return new ManagementObjectCollection(wmiClass.Select(null, instance => true));
        }

        public void Dispose()
        {
        }
    }

    public static class ManagementDateTimeConverter
    {
        /// <summary>A DMTF date and time (yyyymmddHHMMSS.mmmmmmsUUU, UUU = minutes from UTC) in local time.</summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            // The library's converter accepts asterisks for unspecified fields of a DMTF value.
            // Here such fields fail TryParseExact and throw ArgumentOutOfRangeException, as does
            // any string that is not exactly 25 characters.
            if (dmtfDate == null || dmtfDate.Length != 25 || !DateTime.TryParseExact(dmtfDate.Substring(0, 21), "yyyyMMddHHmmss.ffffff", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time))
            {
                throw new ArgumentOutOfRangeException(nameof(dmtfDate));
            }

            return DateTime.SpecifyKind(time.AddMinutes(-int.Parse(dmtfDate.Substring(21), CultureInfo.InvariantCulture)), DateTimeKind.Utc).ToLocalTime();
        }
    }

    /// <summary>One class of the simulated host's WMI data.</summary>
    internal sealed class WmiClass
    {
        private readonly JsonElement data;

        private WmiClass(JsonElement wmiNamespace, string name, JsonElement data)
        {
            Namespace = wmiNamespace;
            Name = name;
            this.data = data;
        }

        public JsonElement Namespace { get; }

        public string Name { get; }

        public string Key => data.GetProperty("key").GetString();

        /// <summary>A namespace path such as \root\cimv2, //./root/wmi or null for root\cimv2.</summary>
        public static JsonElement FindNamespace(string path)
        {
            // Any \\server prefix is dropped, so a remote machine's namespace resolves to the
            // simulated host's own data, where Windows would connect to that machine.
            string name = Regex.Replace((path ?? @"root\cimv2").Replace('/', '\\'), @"^\\\\[^\\]*\\|^\\", string.Empty);
            JsonProperty found = SimulatedWindowsHost.Section("wmi").EnumerateObject().FirstOrDefault(wmiNamespace => string.Equals(wmiNamespace.Name, name, StringComparison.OrdinalIgnoreCase));
            return found.Value.ValueKind == JsonValueKind.Object ? found.Value : throw new ManagementException("Invalid namespace");
        }

        public static WmiClass Find(JsonElement wmiNamespace, string className)
        {
            JsonProperty found = wmiNamespace.EnumerateObject().FirstOrDefault(wmiClass => string.Equals(wmiClass.Name, className, StringComparison.OrdinalIgnoreCase));
            return found.Value.ValueKind == JsonValueKind.Object && found.Value.TryGetProperty("properties", out _)
                ? new WmiClass(wmiNamespace, found.Name, found.Value)
                : throw new ManagementException("Invalid class");
        }

        public string PropertyName(string name)
        {
            return data.GetProperty("properties").EnumerateObject().FirstOrDefault(property => string.Equals(property.Name, name, StringComparison.OrdinalIgnoreCase)).Name
                   ?? throw new ManagementException("Invalid query");
        }

        /// <summary>The instances that match, with the selected properties (all when selected is null).</summary>
        public IEnumerable<ManagementBaseObject> Select(string[] selected, Func<ManagementObject, bool> matches)
        {
            return data.GetProperty("instances").EnumerateArray()
                .Select(instance => new ManagementObject(this, data.GetProperty("properties").EnumerateObject().Select(property => Property(property, instance)).ToList()))
                .Where(matches)
                .Select(instance => selected == null ? instance : new ManagementObject(this, selected.Select(name => instance.Properties[name]).ToList()))
                .ToList();
        }

        private static PropertyData Property(JsonProperty declaration, JsonElement instance)
        {
            string type = declaration.Value.GetString();
            bool isArray = type.EndsWith("[]", StringComparison.Ordinal);
            // CIM types not listed here, such as sint8, sint16, real32 and char16, are reported as
            // CimType.String and read as JSON strings. WMI instead reports their own CimType with
            // a value of that type.
            CimType cimType = type.TrimEnd('[', ']') switch
            {
                "boolean" => CimType.Boolean,
                "uint8" => CimType.UInt8,
                "uint16" => CimType.UInt16,
                "uint32" => CimType.UInt32,
                "uint64" => CimType.UInt64,
                "sint32" => CimType.SInt32,
                "sint64" => CimType.SInt64,
                "real64" => CimType.Real64,
                "datetime" => CimType.DateTime,
                _ => CimType.String
            };
            if (!instance.TryGetProperty(declaration.Name, out JsonElement value) || value.ValueKind == JsonValueKind.Null)
            {
                return new PropertyData(declaration.Name, cimType, isArray, null);
            }

            if (isArray)
            {
                // Except for a uint8 array given as base64, which becomes a byte array, every
                // array value comes back as a string array whatever its CIM type, whereas WMI
                // gives typed arrays such as UInt16[].
                return new PropertyData(declaration.Name, cimType, true, cimType == CimType.UInt8 && value.ValueKind == JsonValueKind.String
                    ? value.GetBytesFromBase64()
                    : (object)value.EnumerateArray().Select(element => element.GetString()).ToArray());
            }

            object converted = cimType switch
            {
                CimType.Boolean => value.GetBoolean(),
                CimType.UInt8 => value.GetByte(),
                CimType.UInt16 => value.GetUInt16(),
                CimType.UInt32 => value.GetUInt32(),
                CimType.UInt64 => value.GetUInt64(),
                CimType.SInt32 => value.GetInt32(),
                CimType.SInt64 => value.GetInt64(),
                CimType.Real64 => value.GetDouble(),
                _ => value.GetString()
            };
            return new PropertyData(declaration.Name, cimType, false, converted);
        }
    }
}
