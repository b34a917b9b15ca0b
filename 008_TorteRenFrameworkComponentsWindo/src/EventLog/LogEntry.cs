/*
 * Turns a compact XML event-log record with short element names into a LogEntry. The attributes
 * give the same names for XmlSerializer, while Parse reads them by hand with LINQ to XML and fills
 * in defaults rather than failing on missing or bad values. Each parameter is a nested P element
 * whose attributes hold its text and a key flag.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace TorteRen.Framework.Components.Windows.EventLog
{
    [XmlRoot(ElementName = "LE")]
    public class LogEntry
    {
        [XmlElement(ElementName = "M")]
        public string Module { get; set; }

        [XmlElement(ElementName = "O")]
        public string Optional { get; set; }

        [XmlElement(ElementName = "N")]
        public int MessageNumber { get; set; }

        [XmlElement(ElementName = "DB")]
        public string DataBaseKey { get; set; }

        [XmlElement(ElementName = "KT")]
        public string KernelTimeStamp { get; set; }

        [XmlElement(ElementName = "WT")]
        public DateTime WindowsTimeStamp { get; set; }

        [XmlElement(ElementName = "P")]
        public Parameter[] Parameters { get; set; }

        [XmlElement(ElementName = "DS")]
        public string DataBaseKeyShort { get; set; }

        [XmlElement(ElementName = "S")]
        public string Source { get; set; }

        public static LogEntry Parse(string xmlString)
        {
            XElement element;
            try
            {
                element = XElement.Parse(xmlString);
            }
            catch (Exception)
            {
                // Malformed XML gives null instead of an exception, so callers must check for
                // null.
                return null;
            }
            var result = new LogEntry
            {
                Source = element.Element("S")?.Value ?? "",
                Module = element.Element("M")?.Value ?? "",
                Optional = element.Element("O")?.Value ?? "",
                DataBaseKey = element.Element("DB")?.Value ?? "",
                DataBaseKeyShort = element.Element("DS")?.Value ?? "",
                KernelTimeStamp = element.Element("KT")?.Value ?? "",
                Parameters = element.Elements("P").Select(parameterElement =>
                {
                    return new Parameter
                    {
                        Text = parameterElement.Attribute("S")?.Value ?? "",
                        IsTextDatabaseKey = !new[] { "0", "false" }.Contains(parameterElement.Attribute("K")?.Value ?? "0")
                    };
                }).ToArray()
            };

            // A missing N falls back to "-1", which parses, so MessageNumber becomes -1. A
            // non-numeric N such as "x" makes TryParse output 0.
            int.TryParse(element.Element("N")?.Value ?? "-1", out var messageNumber);
            result.MessageNumber = messageNumber;

            try
            {
                var timeStampString = element.Element("WT")?.Value;
                if (timeStampString != null)
                {
                    // Parsing uses the current culture. A missing or unparsable WT leaves
                    // WindowsTimeStamp at DateTime.MinValue.
                    result.WindowsTimeStamp = DateTime.Parse(timeStampString);
                }
            }
            catch (FormatException)
            {
                // Keep default value for windows time stamp
            }

            return result;
        }

        public class Parameter
        {
            [XmlAttribute(AttributeName = "K")]
            public bool IsTextDatabaseKey { get; set; }

            [XmlAttribute(AttributeName = "S")]
            public string Text { get; set; }
        }
    }
}
