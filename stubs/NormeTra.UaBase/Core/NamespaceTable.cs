// Stand-in for the OPC UA SDK (NormeTra.UaBase): StringTable and NamespaceTable, the indexed URI/string tables of a session or message.
using System;
using System.Collections;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    public class StringTable : IEnumerable<string>
    {
        private readonly List<string> m_strings = new List<string>();
        private readonly object m_lock = new object();

        public StringTable()
        {
        }

        public StringTable(IEnumerable<string> strings)
        {
            if (strings != null)
            {
                m_strings.AddRange(strings);
            }
        }

        public int Count
        {
            get { lock (m_lock) { return m_strings.Count; } }
        }

        public string this[int index]
        {
            get
            {
                lock (m_lock)
                {
                    return index >= 0 && index < m_strings.Count ? m_strings[index] : null;
                }
            }
            set
            {
                lock (m_lock)
                {
                    m_strings[index] = value;
                }
            }
        }

        public int IndexOf(string value)
        {
            lock (m_lock)
            {
                return m_strings.IndexOf(value);
            }
        }

        public int Add(string value)
        {
            lock (m_lock)
            {
                m_strings.Add(value);
                return m_strings.Count - 1;
            }
        }

        public int GetIndexOrAppend(string value)
        {
            lock (m_lock)
            {
                int index = m_strings.IndexOf(value);
                if (index >= 0)
                {
                    return index;
                }
                m_strings.Add(value);
                return m_strings.Count - 1;
            }
        }

        public string[] ToArray()
        {
            lock (m_lock)
            {
                return m_strings.ToArray();
            }
        }

        /// Index of this table's entry in the target table, or -1 when the target does not hold it.
        public int TranslateIndex(int index, StringTable targetTable)
        {
            string value = this[index];
            if (value == null || targetTable == null)
            {
                return -1;
            }
            return targetTable.IndexOf(value);
        }

        /// For each index of the other table, the index of the same string in this table (ushort.MaxValue when absent,
        /// or appended when updateTable is set).
        public ushort[] CreateMapping(StringTable otherTable, bool updateTable)
        {
            string[] others = otherTable == null ? new string[0] : otherTable.ToArray();
            ushort[] mapping = new ushort[others.Length];
            for (int ii = 0; ii < others.Length; ii++)
            {
                int index = updateTable ? GetIndexOrAppend(others[ii]) : IndexOf(others[ii]);
                mapping[ii] = index < 0 ? ushort.MaxValue : (ushort)index;
            }
            return mapping;
        }

        public override bool Equals(object obj)
        {
            StringTable other = obj as StringTable;
            if ((object)other == null)
            {
                return false;
            }
            string[] mine = ToArray();
            string[] theirs = other.ToArray();
            if (mine.Length != theirs.Length)
            {
                return false;
            }
            for (int ii = 0; ii < mine.Length; ii++)
            {
                if (!string.Equals(mine[ii], theirs[ii], StringComparison.Ordinal))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return Count;
        }

        public override string ToString()
        {
            return string.Join(", ", ToArray());
        }

        public IEnumerator<string> GetEnumerator()
        {
            return ((IEnumerable<string>)ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class NamespaceTable : StringTable
    {
        public NamespaceTable() : base(new string[] { Namespaces.OpcUa })
        {
        }

        public NamespaceTable(IEnumerable<string> namespaceUris) : base(namespaceUris)
        {
        }

        public bool Equals(NamespaceTable other)
        {
            return base.Equals(other);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
