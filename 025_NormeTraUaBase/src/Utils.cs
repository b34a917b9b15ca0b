using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Miscellaneous utility functions used by the library.
    /// </summary>
    public static class Utils
    {
        #region Public Properties
        /// <summary>
        /// Gets the time base in Unix units.
        /// </summary>
        /// <value>The time base.</value>
        public static long TimeBase
        {
            // Ticks are counted from 1601-01-01, which is 504911232000000000 ticks after
            // DateTime.MinValue.
            get { return s_TimeBase.Ticks; }
        }
        #endregion

        #region Identifier Methods
        /// <summary>
        /// Increments a 32 bit identifier.
        /// </summary>
        public static uint IncrementIdentifier(ref long identifier)
        {
            // add 1 from unasigned bit integer.
            System.Threading.Interlocked.CompareExchange(ref identifier, 0, UInt32.MaxValue);
            // The value is reset to 0 when it reaches UInt32.MaxValue, so the result after the
            // cast wraps to 1 and never 0. The reset and the increment are two separate atomic
            // steps, not one.
            return (uint)System.Threading.Interlocked.Increment(ref identifier);
        }

        /// <summary>
        /// Increments a 32 bit identifier.
        /// </summary>
        public static int IncrementIdentifier(ref int identifier)
        {
            // add 1 from unasigned bit integer.
            System.Threading.Interlocked.CompareExchange(ref identifier, 0, Int32.MaxValue);
            // Resetting to 0 when the value hits Int32.MaxValue keeps results in 1..Int32.MaxValue
            // and never lets the value overflow to negative.
            return System.Threading.Interlocked.Increment(ref identifier);
        }
        #endregion

        /// <summary>
        /// The current millisecond tickcount. The value wraps around every month or so as 
        /// the timer is only 31 bits. HOWEVER using a special algorithm which handles wrap
        /// around correctly it is possible to calculate time durations up to one month correctly.
        /// </summary>
        /// <returns>Returns the tick count.</returns>
        public static long GetTickCount()
        {
            // Timer which runs for one month can measure
            // the time between 2 measurement to accuracy 
            // of about 100ms which is OK for stack.
            lock (s_tickLock)
            {
                // Timer wrapping is detected by gap between the
                // last and the new current time.  If the gap is
                // bigger than 1000 milli-seconds that means the
                // timer has been wrapped.
                //  Delta is then the cumulative epoch.
                long tickCount = Environment.TickCount;

                // ensure always positive
                tickCount += Int32.MaxValue;

                // Calculate epoch (timer wrap adjustment) if 
                // the new count is less than the old count.
                if (s_lastTick - tickCount > 1000)
                {
                    // Each wrap adds 2^32, which is UInt32.MaxValue plus one, matching the full
                    // range of the 32-bit TickCount.
                    s_epoch += UInt32.MaxValue;
                    s_epoch++;

                    // Tracing here happens inside s_tickLock. The trace must not call GetTickCount
                    // again, or it would block.
                    TraceBase<TraceStackModuleInfo>.Info("TICK EPOCH ROLLOVER: Last={0} > Current={1}", s_lastTick, tickCount);
                }

                // The raw shifted value is stored without the epoch, so the next call compares raw
                // counts against raw counts.
                s_lastTick = tickCount;
                tickCount += s_epoch;

                return tickCount;
            }
        }


        /// <summary>
        /// Gets the current time zone info
        /// </summary>
        /// <returns></returns>
        public static TimeZoneDataType GetTimeZoneInfo()
        {
            TimeSpan span = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
            TimeZoneDataType result = new TimeZoneDataType();
            // The offset is in whole minutes and is cast to short; for example UTC+05:30 gives
            // 330.
            result.Offset = (short)span.TotalMinutes;
            // DaylightSavingInOffset is always true because GetUtcOffset already includes any
            // daylight saving in effect.
            result.DaylightSavingInOffset = true;
            return result;
        }

        /// <summary>
        /// Finds the extension in the list that has the specified element name.
        /// </summary>
        public static T ParseExtension<T>(IDictionary<XmlQualifiedName, byte[]> extensions, XmlQualifiedName elementName)
        {
            // return default if extension list is empty.
            if (extensions == null || extensions.Count == 0)
            {
                return default(T);
            }

            // generate the name using the type name and namespace if not provided.
            bool useLocalSerializationEncoding = false;
            // When no element name is given, the name comes from the type, and the type's own root
            // definition is used for XmlSerializer.
            if (elementName == null || elementName.IsEmpty)
            {
                XmlQualifiedName name = EncodeableFactory.GetXmlName(typeof(T));

                if (name == null)
                {
                    throw new ArgumentException("Type does not seem to support XML serialization");
                }

                elementName = name;
                useLocalSerializationEncoding = true;
            }

            // nothig to do if no extension.
            byte[] bytes = null;

            if (!extensions.TryGetValue(elementName, out bytes))
            {
                return default(T);
            }

            // The serializer is chosen from the type's attributes. A type marked with
            // DataContract, or with no recognised attribute, is read with DataContractSerializer.
            using (MemoryStream istrm = new MemoryStream(bytes))
            {
                // Decode using DataContractSerializer.
                if (!UsesXmlSerialization(typeof(T)))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T), elementName.Name, elementName.Namespace);
                    return (T)serializer.ReadObject(istrm);
                }

                if (useLocalSerializationEncoding)
                {
                    XmlSerializer serializer2 = new XmlSerializer(typeof(T));
                    return (T)serializer2.Deserialize(istrm);
                }

                // An explicit name overrides the root element, so XML stored under a name other
                // than the type's own can still be read.
                XmlRootAttribute root = new XmlRootAttribute();
                root.ElementName = elementName.Name;
                root.Namespace = elementName.Namespace;
                root.IsNullable = true;

                XmlSerializer serializer3 = new XmlSerializer(typeof(T), root);
                return (T)serializer3.Deserialize(istrm);
            }
        }

        /// <summary>
        /// Creates an extension and adds it to the list.
        /// </summary>
        public static void UpdateExtension<T>(IDictionary<XmlQualifiedName, byte[]> extensions, XmlQualifiedName elementName, object value)
        {
            if (extensions == null)
            {
                throw new ArgumentNullException("extensions");
            }

            // generate the name using the type name and namespace if not provided.
            bool useLocalSerializationEncoding = false;
            if (elementName == null)
            {
                XmlQualifiedName name = EncodeableFactory.GetXmlName(typeof(T));

                if (name == null)
                {
                    throw new ArgumentException("Type does not seem to support DataContract serialization");
                }

                elementName = name;
                useLocalSerializationEncoding = true;
            }
            
            // serialize the extension.
            MemoryStream ostrm = new MemoryStream();

            using (ostrm)
            {
                // A null value stores an empty byte array under the key, so the entry is kept
                // rather than removed.
                if (value != null)
                {
                    // Encode using DataContractSerializer.
                    if (!UsesXmlSerialization(typeof(T)))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T), elementName.Name, elementName.Namespace);
                        serializer.WriteObject(ostrm, value);
                    }
                    else
                    {
                        // Encode using XmlSerializer.
                        XmlSerializer serializer = useLocalSerializationEncoding ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), new XmlRootAttribute(elementName.Name) { Namespace = elementName.Namespace });
                        serializer.Serialize(ostrm, value);
                    }
                }
            }

            // ToArray still works after the stream is disposed, so the serialized bytes can be
            // read outside the using block.
            extensions[elementName] = ostrm.ToArray();
        }

        /// <summary>
        /// Returns if the specified system type uses xml serialization.
        /// </summary>
        private static bool UsesXmlSerialization(Type systemType)
        {
            if (systemType == null)
            {
                return false;
            }

            Object[] attributes = PlatformUtils.GetCustomAttributes(systemType, true);

            if (attributes != null)
            {
                for (int ii = 0; ii < attributes.Length; ii++)
                {
                    // Attributes are checked in the order they are returned. The first recognised
                    // one decides, so a type with both kinds may go either way.
                    if (attributes[ii] is DataContractAttribute) { return false; }
                    if (attributes[ii] is CollectionDataContractAttribute) { return false; }
                    if (attributes[ii] is XmlTypeAttribute) { return true; }
                    if (attributes[ii] is XmlRootAttribute) { return true; }
                }
            }

            return false;
        }

        #region Browse Path Matching
        /// <summary>
        /// Compares a target string to a pattern.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="pattern">The pattern.</param>
        /// <param name="caseSensitive">if set to <c>true</c> the match is case sensitive.</param>
        /// <returns>True if the target matches the pattern.</returns>
        public static bool Match(string target, string pattern, bool caseSensitive)
        {
            // A null or empty pattern matches everything, even a null target.
            if (pattern == null || pattern.Length == 0)
            {
                return true;
            }

            if (target == null || target.Length == 0)
            {
                return false;
            }

            // The exact-equality check runs first, so a pattern whose wildcard characters match
            // themselves literally succeeds straight away.
            if (caseSensitive)
            {
                if (target == pattern)
                {
                    return true;
                }
            }
            else if (target.ToUpperInvariant() == pattern.ToUpperInvariant())
            {
                return true;
            }

            int iTarget = 0;
            int iPattern = 0;

            while (iTarget < target.Length && iPattern < pattern.Length)
            {
                char patternChar = ConvertCase(pattern[iPattern++], caseSensitive);

                if (iPattern > pattern.Length) return iTarget >= target.Length;

                switch (patternChar)
                {
                    // matches any characters following it
                    case '*':
                    {
                        while(iTarget < target.Length)
                        {
                            // '*' tries every suffix of the target against the rest of the
                            // pattern, recursively; long targets with many stars can cost a lot of
                            // time.
                            if (Match(target.Substring(iTarget++), pattern.Substring(iPattern), caseSensitive))
                            {
                                return true;
                            }
                        }

                        // If no suffix matches, the star is treated as matching nothing and the
                        // whole target is tried against the rest of the pattern.
                        return Match(target, pattern.Substring(iPattern), caseSensitive);
                    }

                    // matches exactlyone character
                    case '?':
                    {
                        if (iTarget >= target.Length)
                        {
                            return false;
                        }

                        // this character is only a match if there is more 
                        // pattern left to match.
                        if (iPattern >= pattern.Length && iTarget < target.Length - 1)
                        {
                            return false;
                        }

                        iTarget++;
                        break;
                    }

                    // matches any character in the list
                    case '[':
                    {
                        // patternChar2 keeps the last character read, so an 'a-z' range is checked
                        // against the character before the '-'.
                        char patternChar2 = '\0';
                        char targetChar = ConvertCase(target[iTarget++], caseSensitive);

                        // if we are not at the end of the list then the pattern is invalid.
                        if (iTarget > target.Length)
                        {
                            return false;
                        }

                        // if the first character after the [ is a ! check non-matching characters.
                        if (pattern[iPattern] == '!')
                        {
                            iPattern++;

                            patternChar = ConvertCase(pattern[iPattern++], caseSensitive);

                            while (iPattern < pattern.Length)
                            {
                                if (patternChar == ']')
                                {
                                    break;
                                }

                                if (patternChar == '-')
                                {
                                    patternChar = ConvertCase(pattern[iPattern], caseSensitive);

                                    // last character cannot be a -
                                    if (iPattern > pattern.Length || patternChar == ']')
                                    {
                                        return false;
                                    }

                                    // check if already inside the previous range.
                                    if (targetChar >= patternChar2 && targetChar <= patternChar)
                                    {
                                        return false;
                                    }
                                }

                                patternChar2 = patternChar;

                                // already know targetChar doesn't equal this character.
                                if (targetChar == patternChar)
                                {
                                    return false;
                                }

                                patternChar = ConvertCase(pattern[iPattern++], caseSensitive);
                            }
                        }
                        
                        // check for any matching characters.
                        else
                        {
                            patternChar = ConvertCase(pattern[iPattern++], caseSensitive);

                            while (iPattern < pattern.Length)
                            {
                                if (patternChar == ']')
                                {
                                    return false;
                                }

                                if (patternChar == '-')
                                {
                                    patternChar = ConvertCase(pattern[iPattern], caseSensitive);

                                    // last character cannot be a -
                                    if (iPattern > pattern.Length || patternChar == ']')
                                    {
                                        return false;
                                    }

                                    // check if already inside the previous range.
                                    if (targetChar >= patternChar2 && targetChar <= patternChar)
                                    {
                                        break;
                                    }
                                }

                                patternChar2 = patternChar;

                                // already know targetChar doesn't equal this character.
                                if (targetChar == patternChar)
                                {
                                    break;
                                }

                                patternChar = ConvertCase(pattern[iPattern++], caseSensitive);
                            }

                            // check if match is found.
                            while (iPattern < pattern.Length)
                            {
                                patternChar = char.ToUpperInvariant(pattern[iPattern++]);

                                if (patternChar == ']')
                                {
                                    break;
                                }
                            }
                        }

                        break;
                    }

                    // matches any numeric digit, using the current locale
                    case '#':
                    {
                        // char.IsDigit accepts any Unicode decimal digit, not only ASCII 0-9, and
                        // no case conversion is needed.
                        char targetChar = target[iTarget++];

                        if (!char.IsDigit(targetChar))
                        {
                            return false;
                        }

                        break;
                    }

                    // matches with the exact character
                    default:
                    {
                        char targetChar = ConvertCase(target[iTarget++], caseSensitive);

                        if (targetChar != patternChar )
                        {
                            return false;
                        }

                        // this character is only a match if there is more 
                        // pattern left to match.
                        if (iPattern >= pattern.Length && iTarget < target.Length - 1)
                        {
                            return false;
                        }

                        break;
                    }
                }
            }

            // The loop ends when either the target or the pattern runs out; this is the final
            // decision over what remains.
            return iTarget < target.Length || iPattern >= pattern.Length;
        }

        /// <summary>
        /// Converts the case of a character.
        /// </summary>
        private static char ConvertCase(char c, bool caseSensitive)
        {
            // Case folding uses the invariant culture, so matching does not change with the
            // current locale.
            if (!caseSensitive)
            {
                return char.ToUpperInvariant(c);
            }

            return c;
        }
        #endregion

        #region Object Copy
        /// <summary>
        /// Makes a deep copy of any object.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>A deep copy of any object value.</returns>
        public static object Clone(object value)
        {
            return TypeUtils.Clone(value);
        }
        #endregion

        #region Object Comparison
        /// <summary>
        /// Returns true if the values are equal.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value</param>
        /// <returns>True if the values are equal.</returns>
        public static bool IsEqual(object value1, object value2)
        {
            return TypeUtils.IsEqual(value1, value2);
        }
        #endregion

        #region Private Members
        /// <summary>
        /// This is the 1601 UTC epoch used by FILETIME.
        /// </summary>
        private static readonly DateTime s_TimeBase = new DateTime(1601, 1, 1);
        private static object s_tickLock = new object();
        /// <summary>
        /// This starts at the raw TickCount without the Int32.MaxValue shift that GetTickCount
        /// adds. The first call therefore sees a higher value and does not count a rollover.
        /// </summary>
        private static long s_lastTick = Environment.TickCount;
        private static long s_epoch = 0;
        #endregion
    }

}
