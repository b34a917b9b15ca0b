// Stand-in for the OPC UA SDK (NormeTra.UaBase): Uuid, the OPC UA Guid value.
using System;

namespace NormeTra.UaBase
{
    public struct Uuid : IComparable, IFormattable
    {
        private readonly Guid m_guid;

        public static readonly Uuid Empty = new Uuid(Guid.Empty);

        public Uuid(Guid guid)
        {
            m_guid = guid;
        }

        public Uuid(string text)
        {
            m_guid = new Guid(text);
        }

        public static implicit operator Guid(Uuid value)
        {
            return value.m_guid;
        }

        public static implicit operator Uuid(Guid value)
        {
            return new Uuid(value);
        }

        public static bool operator ==(Uuid value1, Uuid value2)
        {
            return value1.m_guid == value2.m_guid;
        }

        public static bool operator !=(Uuid value1, Uuid value2)
        {
            return value1.m_guid != value2.m_guid;
        }

        public override bool Equals(object obj)
        {
            if (obj is Uuid)
            {
                return m_guid == ((Uuid)obj).m_guid;
            }
            if (obj is Guid)
            {
                return m_guid == (Guid)obj;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return m_guid.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            if (obj is Uuid)
            {
                return m_guid.CompareTo(((Uuid)obj).m_guid);
            }
            if (obj is Guid)
            {
                return m_guid.CompareTo((Guid)obj);
            }
            return 1;
        }

        public override string ToString()
        {
            return m_guid.ToString();
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return m_guid.ToString(format, formatProvider);
        }
    }
}
