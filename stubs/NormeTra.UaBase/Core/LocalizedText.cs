// Stand-in for the OPC UA SDK (NormeTra.UaBase): LocalizedText, a text with its locale and an optional translation key and arguments.
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace NormeTra.UaBase
{
    [DataContract(Namespace = Namespaces.OpcUaXsd)]
    public class LocalizedText : IFormattable, ICloneable
    {
        public static readonly LocalizedText Null = new LocalizedText();

        public LocalizedText()
        {
        }

        public LocalizedText(string text) : this(null, text)
        {
        }

        public LocalizedText(string locale, string text)
        {
            Locale = locale;
            Text = text;
        }

        public LocalizedText(string key, string locale, string text, params object[] args)
        {
            Key = key;
            Locale = locale;
            Text = text;
            Args = args;
        }

        [DataMember(Order = 2)]
        public string Text { get; private set; }

        [DataMember(Order = 1)]
        public string Locale { get; private set; }

        public string Key { get; private set; }

        public object[] Args { get; private set; }

        public static bool IsNullOrEmpty(LocalizedText value)
        {
            return (object)value == null || string.IsNullOrEmpty(value.Text);
        }

        public override bool Equals(object obj)
        {
            string text = obj as string;
            if (text != null)
            {
                return string.Equals(Text, text, StringComparison.Ordinal);
            }
            LocalizedText other = obj as LocalizedText;
            if ((object)other == null)
            {
                return IsNullOrEmpty(this);
            }
            return string.Equals(Text, other.Text, StringComparison.Ordinal) && string.Equals(Locale ?? string.Empty, other.Locale ?? string.Empty, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return (Text ?? string.Empty).GetHashCode();
        }

        public static bool operator ==(LocalizedText value1, LocalizedText value2)
        {
            if ((object)value1 == null)
            {
                return IsNullOrEmpty(value2);
            }
            return value1.Equals(value2);
        }

        public static bool operator !=(LocalizedText value1, LocalizedText value2)
        {
            return !(value1 == value2);
        }

        public static implicit operator LocalizedText(string text)
        {
            return new LocalizedText(text);
        }

        public object Clone()
        {
            return this;
        }

        public string Format()
        {
            if (Args != null && Args.Length > 0 && Text != null)
            {
                try
                {
                    return string.Format(CultureInfo.InvariantCulture, Text, Args);
                }
                catch (FormatException)
                {
                    return Text;
                }
            }
            return Text ?? string.Empty;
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
    }
}
