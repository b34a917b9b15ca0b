#region Using Directives
using System;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
#endregion

namespace NormeTra.UaBase
{
    /// <summary>
    /// Contains a set of OPC UA status codes.
    /// </summary>
    [DataContract(Namespace = Namespaces.OpcUaXsd)]
    public struct StatusCode : IComparable, IFormattable
    {
        #region Private Fields
        private uint m_code;
        private Diagnostics m_diagnostics;
        /// <summary>
        /// Stays null until the StatusCode(StatusCode, StatusCode) constructor adds an inner
        /// status. Because it is a class, all copies of the struct share it.
        /// </summary>
        private StatusCodeConatiner m_nested;

        /// <summary>
        /// Layout of the low 16 bits: aggregate bits 0-4, overflow bit 7, limit bits 8-9, data
        /// value info type bit 10, semantics changed bit 14 and structure changed bit 15.
        /// </summary>
        private const uint s_AggregateBits = 0x0000001F;
        private const uint s_OverflowBit = 0x00000080;
        private const uint s_LimitBits = 0x00000300;
        private const uint s_DataValueInfoType = 0x00000400;
        private const uint s_SemanticsChangedBit = 0x00004000;
        private const uint s_StructureChangedBit = 0x00008000;

        /// <summary>
        /// A nested Diagnostic.
        /// </summary>
        private class StatusCodeConatiner
        {
            internal IList<StatusCode> StatusCodes {get; set;}
        }
        #endregion

        /// <summary>
        /// A code used to check for the
        /// </summary>
        /// <remarks>
        /// The status code is encoded as 4 bytes as folows:
        /// 
        /// Chars 0,1: SeverityCodes - indicate the severity a problem(or no problem).
        ///
        /// Chars 2,3: subCodes - provides the reason the result was returned.
        ///
        /// Char 4:    structureChanged - whether an EU change has occurred. “An EU
        ///            information change has occurred such as engineering units,
        ///            EURange or enumerated value strings”
        /// 
        /// Char 5:    semanticsChanged - whether a semantics change occurred.
        ///            “Indicates a major change in the data has occurred such as
        ///             a cam profile has been changed”. This flag does not represent
        ///             an EU information change as describe above.
        /// 
        /// Char 6:    infoType - whether this is a data value instead of an error.
        ///
        /// Char 7:    infoBits - provides extra information about the returned status
        ///            so that the entire status can be expresses a single UInt32.
        ///            The contents of these bits is dependant on whether the code is
        ///            a success or an error. No bad codes currently have valid bits.
        ///            The contents of the bits for a good code depend on the whether
        ///            the infoType bit is set.
        ///
        /// If infoType is set to DataValue then the other bits have the following meanings:
        /// 
        /// The overflow, limits and aggregateBits fields should be ignored if the infoType
        /// field is not set to DataValue. The infoType field might not be set to DataValue
        /// even when the Value returned for Attribute is a structure of type DataValue.
        /// 
        /// overflow - the value returned had to be truncated to fit into the value field
        /// due to insufficient space.
        /// 
        /// limits - the value is limited or changed to a least significant value for an
        /// active parameter value. This can be used to indicate a parameter set point
        /// has been changed to achieve process stability. Bits values are:
        /// 0b00: None
        /// 0b01: Low - the value is less than the low alarm limit
        /// 0b10: High - the value is greater than the high alarm limit
        /// 0b11: Constant - the value is constant and cannot change
        /// 
        /// aggregateBits - additional flags set only when the result to a read or subscribe
        /// request is produced by a server based using an attribute calculation or
        /// aggregation mechanism.
        /// Bits Values are:
        /// 0b00000: Raw - the data has been processed interpolation has been used
        ///          whenever possible.
        /// 0b00001: Calculated - the data value was determined from the raw data using
        ///          an interpolation technique.
        /// 0b00010: Interpolated - insufficient source data could be found for the requested
        ///          calculation so the interpolation technique was used.
        /// 0b00100: AveragedRaw - required for History Read bits value for Properties
        ///          and mathematical functions that require continuous values
        ///          (e.g. Average, Min, Max etc).
        /// 0b01000: Partial - “Other” type for mathematical functions such as mode, mean
        ///          etc. Also used when excessive data exists to complete the requested
        ///          function (e.g. 2 hours of data was requested to average into 1 hour,
        ///          2 hours of data existed but limits were exceeded so this bit indicates
        ///          the partial data condition that exists).
        /// 0b10000: MultipleValues - “Other” type for functions such as interpolative which
        ///          cannot accurately interpolate such that two values are returned and the
        ///          bit indicates that more than one value has been returned.
        /// </remarks>
        [DataMember(Name="Code", Order=1, IsRequired=false)]
        public uint Code { get { return m_code; } internal set { m_code = value; } }

        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        /// <param name="code">The code for the status.</param>
        /// <param name="symbolicId">An identifier associated with the status code.</param>
        /// <param name="namespaceUri">An identifier that defines the namespace for the symbolic identifier.</param>
        /// <param name="localizedText">The description of the code.</param>
        /// <param name="additionalInfo">The additional info associated with the status code.</param>
        /// <param name="innerStatus">A detail status that provides more information inner to the code.</param>
        public StatusCode(uint code, string symbolicId, string namespaceUri, LocalizedText localizedText, string additionalInfo, StatusCode innerStatus)
        {
            m_code = code;
            m_diagnostics = new Diagnostics(symbolicId, namespaceUri, localizedText, additionalInfo, innerStatus);
            m_nested = null;
        }
        
        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        public StatusCode(uint code)
        {
            m_code = code;
            m_diagnostics = null;
            m_nested = null;
        }

        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        /// <param name="e">The exception to encapsulate.</param>
        public StatusCode(Exception e)
        {
            StatusException ex = e as StatusException;

            if (ex != null)
            {
                m_code = ex.StatusCode.Code;
                m_diagnostics = new Diagnostics(ex.SymbolicId, ex.NamespaceUri, ex.LocalizedText, ex.AdditionalInfo, ex.InnerStatus);
            }
            else
            {
                // Without a StatusException the code is 0x80000000, whose top bits 10 make IsBad
                // true. The exception message becomes the text and its stack trace the additional
                // info, so e must not be null.
                m_code = 0x80000000;
                m_diagnostics = new Diagnostics(null, null, e.Message, e.StackTrace, StatusCodes.Good);
            }

            m_nested = null;
        }
        
        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        public StatusCode(Exception e, uint defaultCode, string message, params object[] args)
        {
            StatusException ex = e as StatusException;

            if (ex != null)
            {
                m_code = ex.StatusCode.Code;
                m_diagnostics = new Diagnostics(ex.SymbolicId, ex.NamespaceUri, ex.LocalizedText, ex.AdditionalInfo, ex.InnerStatus);
            }
            else
            {
                m_code = defaultCode;
                m_diagnostics = new Diagnostics(null, null, e.Message, e.StackTrace, StatusCodes.Good);
            }
            
            if (!String.IsNullOrEmpty(message))
            {
                // Formatting happens only when arguments are given, so a message with literal
                // braces and no arguments is used unchanged.
                if (args != null && args.Length > 0)
                {
                    message = String.Format(CultureInfo.CurrentCulture, message, args);
                }

                // The caller's message becomes the outer text. The status built so far, with its
                // code and diagnostics, is kept as the inner status, so the exception's own text
                // is not lost.
                m_diagnostics = new Diagnostics(null, null, message, null, new StatusCode(m_code, m_diagnostics));
            }

            // combine inner exceptions into status.
            StringBuilder buffer = new StringBuilder();

            for (Exception ie = e; ie != null; ie = ie.InnerException)
            {
                if (buffer.Length > 0)
                {
                    buffer.Append("\r\n\r\n");
                }

                buffer.Append("[");
                buffer.Append(ie.GetType().Name);
                buffer.Append("] ");
                buffer.Append(ie.Message);
                buffer.Append("\r\n");
                buffer.Append(ie.StackTrace);
            }

            // This is set last, on the outermost diagnostics, so it replaces any AdditionalInfo
            // taken from a StatusException. Each exception in the chain, outermost first, gives
            // "[TypeName] message", a line break and its stack trace, with a blank line between
            // entries.
            m_diagnostics.AdditionalInfo = buffer.ToString();
            m_nested = null;
        }

        /// <summary>
        /// Creates a new instance of a StatusCodes object.
        /// </summary>
        public StatusCode(uint code, string message, params object[] args)
        {
            m_code = code;
            m_diagnostics = new Diagnostics();

            // Formatting happens only when arguments are given. With arguments, message must not
            // be null.
            if (args != null && args.Length > 0)
            {
                message = String.Format(CultureInfo.CurrentCulture, message, args);
            }

            m_diagnostics.LocalizedText = message;
            m_nested = null;
        }

        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        /// <param name="status">This status with the inner status.</param>
        /// <param name="innerStatus">The inner status.</param>
        public StatusCode(StatusCode status, StatusCode innerStatus)
        {
            // m_nested is a class reference, so the new value shares the container with status.
            // When status already has nested codes, innerStatus is appended to that shared list
            // and also shows up in status and in every other copy of it. Only when status has none
            // is a fresh one-element list made.
            m_nested = status.m_nested;

            if (m_nested == null)
            {
                m_nested = new StatusCodeConatiner()
                {
                    StatusCodes = new List<StatusCode>() { innerStatus }
                };
            }

            else
            {
                m_nested.StatusCodes.Add(innerStatus);
            }

            // Code and diagnostics come from status. innerStatus is recorded only in the nested
            // list, not in Diagnostics.InnerStatus.
            m_code = status.Code;
            m_diagnostics = status.Diagnostics;
        }
        
        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        /// <param name="code">The code for the status.</param>
        /// <param name="index">The index of the source diagnostic.</param>
        /// <param name="diagnosticInfos">The source array of diagnostics.</param>
        /// <param name="strings">The source string table.</param>
        public StatusCode(StatusCode code, int index, IList<DiagnosticInfo> diagnosticInfos, IList<string> strings)
        {
            m_code = code.Code;
            // Only Code is taken from code, and its own diagnostics are replaced by ones built
            // from diagnosticInfos and strings.
            m_diagnostics = new Diagnostics(index, diagnosticInfos, strings);
            m_nested = null;
        }
        
        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        /// <param name="code">The code for the status.</param>
        /// <param name="diagnosticInfo">The source diagnostic.</param>
        /// <param name="strings">The source string table.</param>
        public StatusCode(StatusCode code, DiagnosticInfo diagnosticInfo, IList<string> strings)
        {
            m_code = code.Code;
            m_diagnostics = new Diagnostics(diagnosticInfo, strings);
            m_nested = null;
        }
        
        /// <summary>
        /// Creates a new instance of a StatusCode object.
        /// </summary>
        public StatusCode(uint code, Diagnostics diagnostics)
        {
            m_code = code;
            m_diagnostics = diagnostics;
            m_nested = null;
        }

        /// <summary>
        /// This is null when the status was made from a bare uint, by default construction, or with
        /// null diagnostics passed in.
        /// </summary>
        public Diagnostics Diagnostics
        {
            get { return m_diagnostics; }
        }

        /// <summary>
        /// Gets the message associated with the status.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            get
            {
                StringBuilder buffer = new StringBuilder();

                if (m_diagnostics != null)
                {
                    // Localized text takes precedence over the symbolic id.
                    if (!LocalizedText.IsNullOrEmpty(m_diagnostics.LocalizedText))
                    {
                        buffer.Append(m_diagnostics.LocalizedText);
                    }
                    else if (!String.IsNullOrEmpty(m_diagnostics.SymbolicId))
                    {
                        buffer.Append(m_diagnostics.SymbolicId);
                    }
                }

                // With no text and no symbolic id, the formatted code is wrapped in brackets, so
                // an unnamed 0x80340000 gives "[0x8034]".
                if (buffer.Length == 0)
                {
                    buffer.Append("[");
                    buffer.Append(this);
                    buffer.Append("]");
                }

                return buffer.ToString();
            }
        }

        /// <summary>
        /// Gets a flattened list of StatusCode.
        /// </summary>
        /// <returns></returns>
        public List<StatusCode> Flattened
        {
            get
            {
                // The list is built pre-order and depth first, starting with this value. A with
                // nested [B, C], where B has nested [D], gives [A, B, D, C].
                List<StatusCode> flattened = new List<StatusCode>() { this };

                if (m_nested != null)
                {
                    Flatten(flattened, this);
                }

                return flattened;
            }
        }


        private void Flatten(IList<StatusCode> ret, StatusCode current)
        {
            foreach (StatusCode code in current.m_nested.StatusCodes)
            {
                ret.Add(code);

                if (code.m_nested != null)
                {
                    Flatten(ret, code);
                }
            }
        }

        /// <summary>
        /// Gets the code bits.
        /// </summary>
        /// <value>The code bits.</value>
        public uint CodeBits
        {
            // These are the upper 16 bits, holding severity and sub-code: 0x80340480 gives
            // 0x80340000, and InfoBits gives 0x0480.
            get { return Code & 0xFFFF0000; }
        }
        /// <summary>
        /// Sets the code bits.
        /// </summary>
        /// <param name="bits">The bits.</param>
        /// <returns></returns>
        public StatusCode SetCodeBits(uint bits)
        {
            // Keeps bits 0-15 and replaces bits 16-31 with those of bits: code 0x80340005 with
            // bits 0x80AB1234 gives 0x80AB0005. Like every Set method here, it changes this
            // variable and returns a copy, so calling it on a temporary or a readonly field leaves
            // the stored value unchanged.
            m_code &= 0x0000FFFF;
            m_code |= (bits & 0xFFFF0000);
            return this;
        }

        /// <summary>
        /// Gets the info bits (bits 0-15).
        /// </summary>
        /// <value>The info bits.</value>
        public uint InfoBits
        {
            get { return Code & 0x0000FFFF; }
        }

        /// <summary>
        /// Specifies whether a structural change has occurred that will cause
        /// the client to refetch type and structural information.
        /// </summary>
        public bool StructureChanged
        {
            get { return (Code & s_StructureChangedBit) != 0; }
            private set
            {
                if (value)
                {
                    m_code |= StatusCode.s_StructureChangedBit;
                }
                else
                {
                    m_code &= ~StatusCode.s_StructureChangedBit;
                }
            }
        }

        /// <summary>
        /// Sets the state of the structure changed bit.
        /// </summary>
        /// <param name="structureChanged">if set to <c>true</c> the structure changed bit is set; otherwise; it is cleared.</param>
        /// <returns></returns>
        public StatusCode SetStructureChanged(bool structureChanged)
        {
            StructureChanged = structureChanged;
            return this;
        }


        /// <summary>
        /// Specifies whether a semantic change has occurred that will cause
        /// the client fetch the Property MetaData again.
        /// </summary>
        public bool SemanticsChanged
        {
            get { return (Code & s_SemanticsChangedBit) != 0; }
            private set
            {
                if (value)
                {
                    m_code |= StatusCode.s_SemanticsChangedBit;
                }
                else
                {
                    m_code &= ~StatusCode.s_SemanticsChangedBit;
                }
            }
        }

        /// <summary>
        /// Sets the state of the semantics changed bit.
        /// </summary>
        /// <param name="semanticsChanged">If set to <c>true</c> the semantics changed bit is set; otherwise; it is cleared.</param>
        /// <returns></returns>
        public StatusCode SetSemanticsChanged(bool semanticsChanged)        
        {
            SemanticsChanged = semanticsChanged;
            return this;
        }

        /// <summary>
        /// Specifies we have a StatusCode of a DataItem which is read or written
        /// so we have extra info like overflow etc.
        /// </summary>
        public bool HasDataValueInfo
        {
            get { return (Code & s_DataValueInfoType) != 0; }
            private set
            {
                if (value)
                {
                    m_code |= StatusCode.s_DataValueInfoType;
                }
                else
                {
                    m_code &= ~StatusCode.s_DataValueInfoType;
                    // Clearing the info type also clears bits 0-9, so overflow, limit and
                    // aggregate bits never remain without it. For example, 0x80340780 becomes
                    // 0x80340000.
                    m_code &= 0xFFFFFC00;
                }
            }
        }
        
        /// <summary>
        /// Sets the state of the DataValueInfo bit.
        /// </summary>
        /// <param name="hasDataValueInfo">If set to <c>true</c> the has DataValueInfo bit is set; otherwise; it is cleared.</param>
        /// <returns></returns>
        public StatusCode SetHasDataValueInfo(bool hasDataValueInfo)
        {
            HasDataValueInfo = hasDataValueInfo;
            return this;
        }

        /// <summary>
        /// Gets or sets the limit bits.
        /// </summary>
        /// <value>The limit bits.</value>
        public LimitBits LimitBits
        {
            get { return (LimitBits)(Code & StatusCode.s_LimitBits); }
            private set 
            {
                // Setting limit bits always sets the data value info type bit as well. Only bits
                // 8-9 of the value are stored, so any other bits in the enum value are dropped.
                m_code |= StatusCode.s_DataValueInfoType;
                m_code &= ~StatusCode.s_LimitBits;
                m_code |= ((uint)value & StatusCode.s_LimitBits);
            }
        }

        /// <summary>
        /// Sets the limit bits.
        /// </summary>
        /// <param name="bits">The bits.</param>
        /// <returns></returns>
        public StatusCode SetLimitBits(LimitBits bits)
        {
            LimitBits = bits;
            return this;
        }

        /// <summary>
        /// Gets or sets the overflow.
        /// </summary>
        /// <value>The overflow.</value>
        public bool Overflow
        {
            // Reads true only when the info type bit is also set, so bit 7 on its own reads as
            // false.
            get { return ((Code & s_DataValueInfoType) != 0) && ((Code & StatusCode.s_OverflowBit) != 0); }
            private set
            {
                // Setting or clearing overflow still forces the info type bit on.
                m_code |= StatusCode.s_DataValueInfoType;

                if (value)
                {
                    m_code |= StatusCode.s_OverflowBit;
                }
                else
                {
                    m_code &= ~StatusCode.s_OverflowBit;
                }
            }
        }

        /// <summary>
        /// Sets the overflow.
        /// </summary>
        /// <param name="overflow">if set to <c>true</c> [overflow].</param>
        /// <returns></returns>
        public StatusCode SetOverflow(bool overflow)
        {
            Overflow = overflow;
            return this;
        }

        /// <summary>
        /// Gets or sets the aggregate bits.
        /// </summary>
        /// <value>The aggregate bits.</value>
        public AggregateBits AggregateBits
        {
            get { return (AggregateBits)(Code & StatusCode.s_AggregateBits); }
            private set 
            {
                // The info type bit is forced on, and only bits 0-4 of the value are stored.
                m_code |= StatusCode.s_DataValueInfoType;
                m_code &= ~StatusCode.s_AggregateBits;
                m_code |= ((uint)value & StatusCode.s_AggregateBits);
            }
        }

        /// <summary>
        /// Sets the aggregate bits.
        /// </summary>
        /// <param name="bits">The bits.</param>
        /// <returns></returns>
        public StatusCode SetAggregateBits(AggregateBits bits)
        {
            AggregateBits = bits;
            return this;
        }

        /// <summary>
        /// Returns true if this status code indicates a Bad result.
        /// </summary>
        public bool IsBad()
        {
            return IsBad(m_code);
        }

        /// <summary>
        /// Returns true if this status code indicates a Good result.
        /// </summary>
        public bool IsGood()
        {
            return IsGood(m_code);
        }

        /// <summary>
        /// Returns true if this status code indicates an Uncertain result.
        /// </summary>
        public bool IsUncertain()
        {
            return IsUncertain(m_code);
        }


        #region Object Overrides
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">Another object to compare to. </param>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(obj, this))
            {
                return true;
            }

            // Equality compares Code only, ignoring diagnostics and nested statuses. A boxed uint
            // with the same value also counts as equal.
            if (obj is UInt32)
            {
                return Code == (uint)obj;
            }

            if (obj is StatusCode)
            {
                StatusCode subject = (StatusCode)obj;
                return Code == subject.Code;
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current 
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes Code alone, which matches Equals.
            return Code.GetHashCode();
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Compares to StatusCode objects.
        /// </summary>
        /// <param name="obj">The obj.</param>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            if (Object.ReferenceEquals(obj, this))
            {
                return 0;
            }

            if (obj is UInt32)
            {
                // Ordering is by the unsigned code, so Bad codes, with the top bit set, sort after
                // Good and Uncertain ones.
                return Code.CompareTo((uint)obj);
            }

            if (obj is StatusCode)
            {
                StatusCode subject = (StatusCode)obj;
                return Code.CompareTo(subject.Code);
            }

            // Any type other than StatusCode or uint throws instead of returning an ordering.
            throw new ArgumentException("obj is not the same type as this instance.");
        }
        #endregion

        #region IFormattable Members
        /// <summary>
        /// Returns the string containing the diagnostic information.
        /// </summary>
        public string ToString(bool includeDiagnostics)
        {
            // check if diagnostics have been provided.
            if (includeDiagnostics && m_diagnostics != null)
            {
                // build a diagnostic string.
                string buffer = m_diagnostics.ToString();

                // add inner status if needed.
                if (m_diagnostics.InnerStatus != StatusCodes.Good)
                {
                    // Recurses into the inner status with diagnostics, so a chain of inner
                    // statuses is printed in order, separated by spaces.
                    buffer += " ";
                    buffer += m_diagnostics.InnerStatus.ToString(true);
                }

                // return the formatted string.
                if (!String.IsNullOrEmpty(buffer))
                {
                    return buffer;
                }
            }

            // return the default formatting.
            return ToString();
        }

        /// <summary>
        /// Returns the string in a human readable form.
        /// </summary>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// Returns the string in a human readable form.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="formatProvider">The format provider.</param>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Any non-empty format string throws FormatException, and formatProvider is ignored.
            if (!String.IsNullOrEmpty(format))
            {
                throw new FormatException();
            }

            return Format();
        }

        /// <summary>
        /// Formats the code bits.
        /// </summary>
        /// <returns></returns>
        public string Format()
        {
            StringBuilder b = new StringBuilder();
            Format(b);
            return b.ToString();
        }

        /// <summary>
        /// Formats the code bits into the buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public void Format(StringBuilder buffer)
        {
            // Monitor locks are re-entrant, so taking s_DefaultStrings again inside
            // LoadStringsIfRequired does not block.
            lock (s_DefaultStrings)
            {
                LoadStringsIfRequired();

                string name = null;

                if (s_DefaultStrings.TryGetValue(CodeBits, out name))
                {
                    buffer.Append(name);
                }
                else
                {
                    // An unnamed code prints its upper 16 bits as four hex digits, and non-zero
                    // info bits follow after a colon, so an unnamed 0x80340480 gives
                    // "0x8034:0480".
                    buffer.AppendFormat(CultureInfo.InvariantCulture, "0x{0:X4}", CodeBits >> 16);
                }

                if (InfoBits != 0)
                {
                    buffer.AppendFormat(CultureInfo.InvariantCulture, ":{0:X4}", InfoBits);
                }
            }
        }

        /// <summary>
        /// Returns the code name.
        /// </summary>
        /// <returns>The name of the status.</returns>
        public String GetCodeName()
        {
            lock (s_DefaultStrings)
            {
                LoadStringsIfRequired();

                String name = null;

                if (s_DefaultStrings.TryGetValue(CodeBits, out name))
                {
                    return name;
                }
            }

            // This fallback shows all eight hex digits of CodeBits, such as "0x80340000", and
            // never includes the info bits.
            return String.Format(CultureInfo.InvariantCulture, "0x{0:X8}", CodeBits);
        }
        #endregion

        #region Private Methods
        private static Dictionary<uint,string> s_DefaultStrings = new Dictionary<uint,string>();

        private void LoadStringsIfRequired()
        {
            lock (s_DefaultStrings)
            {
                // A non-empty table marks the names as loaded, so they are filled only once, from
                // the public static fields of StatusCodes.
                if (s_DefaultStrings.Count > 0)
                {
                    return;
                }

                FieldInfo[] fields = PlatformUtils.GetFields(typeof(StatusCodes), BindingFlags.Static | BindingFlags.Public);

                foreach (FieldInfo field in fields)
                {
                    // Each field value must be a boxed uint, or the unboxing cast throws. Keys are
                    // full 32-bit values while lookups use CodeBits, so only names for values
                    // whose low 16 bits are zero are ever found. A later field with the same value
                    // overwrites the earlier name.
                    s_DefaultStrings[(uint)field.GetValue(typeof(StatusCodes))] = field.Name;
                }
            }
        }
        #endregion

        #region Static Methods
        public static StatusCode Good
        {
            get { return new StatusCode(StatusCodes.Good); }
        }

        /// <summary>
        /// Returns true if the status code indicates a Bad result.
        /// </summary>
        public static bool IsBad(StatusCode statusCode)
        {
            return IsBad(statusCode.Code);
        }
        
        /// <summary>
        /// Returns true if the code indicates a Bad result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsBad(uint code)
        {
            // Severity is the top two bits: 00 is Good, 01 is Uncertain, and 10 is Bad. A code
            // with both bits set, such as 0xC0000000, is none of the three, so IsNotGood, IsNotBad
            // and IsNotUncertain are all true for it.
            return (code & 0xC0000000) == 0x80000000;
        }

        /// <summary>
        /// Returns true if the status code does not indicate a Bad result.
        /// </summary>
        public static bool IsNotBad(StatusCode statusCode)
        {
            return IsNotBad(statusCode.Code);
        }
        
        /// <summary>
        /// Returns true if the code does not indicate a Bad result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsNotBad(uint code)
        {
            return (code & 0xC0000000) != 0x80000000;
        }

        /// <summary>
        /// Returns true if the status code indicates an Uncertain result.
        /// </summary>
        public static bool IsUncertain(StatusCode statusCode)
        {
            return IsUncertain(statusCode.Code);
        }
        

        /// <summary>
        /// Returns true if the code indicates an Uncertain result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsUncertain(uint code)
        {
            return (code & 0xC0000000) == 0x40000000;
        }

        /// <summary>
        /// Returns true if the status code does not indicate a Uncertain result.
        /// </summary>
        public static bool IsNotUncertain(StatusCode statusCode)
        {
            return IsNotUncertain(statusCode.Code);
        }

        /// <summary>
        /// Returns true if the code does not indicate a Uncertain result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsNotUncertain(uint code)
        {
            return (code & 0xC0000000) != 0x40000000;
        }


        /// <summary>
        /// Returns true if the status code indicates a Good result.
        /// </summary>
        public static bool IsGood(StatusCode statusCode)
        {
            return IsGood(statusCode.Code);
        }

        /// <summary>
        /// Returns true if the code indicates a Good result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsGood(uint code)
        {
            return (code & 0xC0000000) == 0x00000000;
        }

        /// <summary>
        /// Returns true if the status code does not indicate a Good result.
        /// </summary>
        public static bool IsNotGood(StatusCode statusCode)
        {
            return IsNotGood(statusCode.Code);
        }

        /// <summary>
        /// Returns true if the code does not indicate a Good result.
        /// </summary>
        /// <param name="code">The code.</param>
        public static bool IsNotGood(uint code)
        {
            // Uncertain and Bad codes both count here, as does any code with both severity bits
            // set.
            return (code & 0xC0000000) != 0x00000000;
        }

        /// <summary>
        /// Converts a UInt32 to a StatusCode.
        /// </summary>
        public static implicit operator StatusCode(uint code)
        {
            StatusCode status = new StatusCode();
            // The converted value carries no diagnostics and no nested statuses.
            status.m_code = code;
            return status;
        }
        #endregion

        #region Operators
        /// <summary>
        /// Equality operator for StatusCode.
        /// </summary>
        /// <param name="code1">The first status code.</param>
        /// <param name="code2">The second status code.</param>
        public static bool operator==(StatusCode code1, StatusCode code2)
        {
            // Only Code is compared, as in Equals, so diagnostics never affect equality.
            return code1.Code == code2.Code;
        }

        /// <summary>
        /// Inequality operator for StatusCode.
        /// </summary>
        /// <param name="code1">The first status code.</param>
        /// <param name="code2">The second status code.</param>
        public static bool operator!=(StatusCode code1, StatusCode code2)
        {
            return code1.Code != code2.Code;
        }

        /// <summary>
        /// Equality operator for StatusCode and uint.
        /// </summary>
        public static bool operator==(StatusCode code1, uint code2)
        {
            return code1.Code == code2;
        }

        /// <summary>
        /// Inequality operator for StatusCode and uint.
        /// </summary>
        public static bool operator!=(StatusCode code1, uint code2)
        {
            return code1.Code != code2;
        }
        #endregion
    }
}
