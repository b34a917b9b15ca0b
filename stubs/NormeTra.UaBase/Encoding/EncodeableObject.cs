// Stand-in for the OPC UA SDK (NormeTra.UaBase): base classes of encodeable structures (EncodeableObject, OptionSet).
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace NormeTra.UaBase
{
    public class EncodeableObject : IEncodeable
    {
        public virtual ExpandedNodeId TypeId
        {
            get { return ExpandedNodeId.Null; }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return ExpandedNodeId.Null; }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return ExpandedNodeId.Null; }
        }

        public virtual void Encode(IEncoder encoder)
        {
        }

        public virtual void Decode(IDecoder decoder)
        {
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            return ReferenceEquals(this, encodeable);
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }

        public static StatusCode ApplyDataEncoding(MessageContext context, QualifiedName dataEncoding, ref object value)
        {
            if (dataEncoding == null || string.IsNullOrEmpty(dataEncoding.Name) || value == null)
            {
                return StatusCodes.Good;
            }

            // Only the name "Default Binary" in namespace 0 is handled in this stub. The OPC UA
            // standard also defines "Default XML" as a data encoding name, and here that name
            // yields BadDataEncodingInvalid like any unknown one.
            if (dataEncoding.NamespaceIndex != 0 || dataEncoding.Name != "Default Binary")
            {
                return StatusCodes.BadDataEncodingInvalid;
            }

            if (value is ExtensionObject extension)
            {
                return EncodeBody(context, extension, out value);
            }

            if (value is IList list && value.GetType().GetElementType() == typeof(ExtensionObject))
            {
                var encoded = new ExtensionObject[list.Count];

                for (int ii = 0; ii < list.Count; ii++)
                {
                    StatusCode result = EncodeBody(context, (ExtensionObject)list[ii], out object element);

                    if (StatusCode.IsBad(result))
                    {
                        return result;
                    }

                    encoded[ii] = (ExtensionObject)element;
                }

                value = encoded;
                return StatusCodes.Good;
            }

            return StatusCodes.BadDataEncodingInvalid;
        }

        private static StatusCode EncodeBody(MessageContext context, ExtensionObject extension, out object value)
        {
            value = extension;

            if (extension == null || !(extension.Body is IEncodeable encodeable))
            {
                return extension != null && extension.Body is byte[] ? (StatusCode)StatusCodes.Good : (StatusCode)StatusCodes.BadDataEncodingInvalid;
            }

            using (var encoder = new BinaryEncoder(context ?? MessageContext.GlobalContext))
            {
                encodeable.Encode(encoder);
                value = new ExtensionObject(encodeable.BinaryEncodingId, encoder.CloseAndReturnBuffer());
            }

            return StatusCodes.Good;
        }
    }

    public class OptionSet : IEncodeable
    {
        public OptionSet()
        {
            Value = new byte[0];
            ValidBits = new byte[0];
        }

        public byte[] Value { get; set; }

        public byte[] ValidBits { get; set; }

        public virtual ExpandedNodeId TypeId
        {
            get { return new ExpandedNodeId(12755u, (ushort)0); }
        }

        public virtual ExpandedNodeId BinaryEncodingId
        {
            get { return new ExpandedNodeId(12765u, (ushort)0); }
        }

        public virtual ExpandedNodeId XmlEncodingId
        {
            get { return new ExpandedNodeId(12757u, (ushort)0); }
        }

        public virtual void Apply(OptionSet other)
        {
            Value = other?.Value != null ? (byte[])other.Value.Clone() : null;
            ValidBits = other?.ValidBits != null ? (byte[])other.ValidBits.Clone() : null;
        }

        public virtual void Encode(IEncoder encoder)
        {
            encoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            encoder.WriteByteString("Value", Value);
            encoder.WriteByteString("ValidBits", ValidBits);
            encoder.PopNamespace();
        }

        public virtual void Decode(IDecoder decoder)
        {
            decoder.PushNamespace("http://opcfoundation.org/UA/2008/02/Types.xsd");
            Value = decoder.ReadByteString("Value");
            ValidBits = decoder.ReadByteString("ValidBits");
            decoder.PopNamespace();
        }

        public virtual bool IsEqual(IEncodeable encodeable)
        {
            if (ReferenceEquals(this, encodeable))
            {
                return true;
            }

            return encodeable is OptionSet other &&
                   (Value ?? new byte[0]).SequenceEqual(other.Value ?? new byte[0]) &&
                   (ValidBits ?? new byte[0]).SequenceEqual(other.ValidBits ?? new byte[0]);
        }

        public virtual object Clone()
        {
            var clone = (OptionSet)MemberwiseClone();
            clone.Value = (byte[])Value?.Clone();
            clone.ValidBits = (byte[])ValidBits?.Clone();
            return clone;
        }
    }
}
