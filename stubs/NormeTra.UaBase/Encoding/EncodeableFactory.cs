// Stand-in for the OPC UA SDK (NormeTra.UaBase): the registry of encodeable types keyed by their data type and encoding ids.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace NormeTra.UaBase
{
    public class EncodeableFactory
    {
        private const string StandardNamespaceUri = "http://opcfoundation.org/UA/";
        private static readonly object s_globalLock = new object();
        private static EncodeableFactory s_globalFactory;
        private readonly object m_lock = new object();
        private readonly Dictionary<string, Type> m_types = new Dictionary<string, Type>();

        public EncodeableFactory()
        {
        }

        public static EncodeableFactory GlobalFactory
        {
            get
            {
                lock (s_globalLock)
                {
                    if (s_globalFactory == null)
                    {
                        s_globalFactory = new EncodeableFactory();
                        s_globalFactory.AddEncodeableTypes(typeof(EncodeableFactory).Assembly);
                    }

                    return s_globalFactory;
                }
            }
        }

        public void AddEncodeableType(Type systemType)
        {
            if (systemType == null || !typeof(IEncodeable).IsAssignableFrom(systemType) || systemType.IsAbstract ||
                systemType.IsGenericTypeDefinition || systemType.GetConstructor(Type.EmptyTypes) == null)
            {
                return;
            }

            IEncodeable instance = (IEncodeable)Activator.CreateInstance(systemType);

            lock (m_lock)
            {
                foreach (ExpandedNodeId id in new[] { instance.TypeId, instance.BinaryEncodingId, instance.XmlEncodingId })
                {
                    string key = GetKey(id, null);

                    if (key != null)
                    {
                        m_types[key] = systemType;
                    }
                }
            }
        }

        public void AddEncodeableTypes(Assembly assembly)
        {
            if (assembly == null)
            {
                return;
            }

            Type[] types;

            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = Array.FindAll(e.Types, t => t != null);
            }

            foreach (Type type in types)
            {
                try
                {
                    AddEncodeableType(type);
                }
                catch (Exception)
                {
                    // a type that cannot be instantiated without arguments is not registered.
                }
            }
        }

        public Type GetSystemType(ExpandedNodeId typeId)
        {
            return GetSystemType(typeId, null);
        }

        public Type GetSystemType(ExpandedNodeId typeId, NamespaceTable namespaceUris)
        {
            lock (m_lock)
            {
                string key = GetKey(typeId, namespaceUris);

                if (key != null && m_types.TryGetValue(key, out Type systemType))
                {
                    return systemType;
                }

                key = GetKey(typeId, null);

                if (key != null && m_types.TryGetValue(key, out systemType))
                {
                    return systemType;
                }

                return null;
            }
        }

        public void RemoveGenericDataTypeMapping(ExpandedNodeId dataTypeId)
        {
            string key = GetKey(dataTypeId, null);

            if (key == null)
            {
                return;
            }

            lock (m_lock)
            {
                m_types.Remove(key);
            }
        }

        public static XmlQualifiedName GetXmlName(Type systemType)
        {
            if (systemType == null)
            {
                return null;
            }

            var root = systemType.GetCustomAttribute<XmlRootAttribute>(false);

            if (root != null)
            {
                return new XmlQualifiedName(string.IsNullOrEmpty(root.ElementName) ? systemType.Name : root.ElementName, root.Namespace ?? string.Empty);
            }

            var xmlType = systemType.GetCustomAttribute<XmlTypeAttribute>(false);

            if (xmlType != null)
            {
                return new XmlQualifiedName(string.IsNullOrEmpty(xmlType.TypeName) ? systemType.Name : xmlType.TypeName, xmlType.Namespace ?? string.Empty);
            }

            var contract = systemType.GetCustomAttribute<DataContractAttribute>(false);

            if (contract != null)
            {
                return new XmlQualifiedName(string.IsNullOrEmpty(contract.Name) ? systemType.Name : contract.Name, contract.Namespace ?? string.Empty);
            }

            var collection = systemType.GetCustomAttribute<CollectionDataContractAttribute>(false);

            if (collection != null)
            {
                return new XmlQualifiedName(string.IsNullOrEmpty(collection.Name) ? systemType.Name : collection.Name, collection.Namespace ?? string.Empty);
            }

            return null;
        }

        private static string GetKey(ExpandedNodeId id, NamespaceTable namespaceUris)
        {
            if (id == null || id.Identifier == null)
            {
                return null;
            }

            string namespaceUri = id.NamespaceUri;

            if (string.IsNullOrEmpty(namespaceUri))
            {
                if (id.NamespaceIndex == 0)
                {
                    namespaceUri = StandardNamespaceUri;
                }
                else if (namespaceUris != null && id.NamespaceIndex < namespaceUris.Count)
                {
                    namespaceUri = namespaceUris[id.NamespaceIndex];
                }
                else
                {
                    namespaceUri = "#" + id.NamespaceIndex;
                }
            }

            object identifier = id.Identifier;
            string text = identifier is byte[] bytes ? Convert.ToBase64String(bytes) : identifier.ToString();

            if (id.IdType == IdType.Numeric && identifier is uint number && number == 0 && namespaceUri == StandardNamespaceUri)
            {
                return null;
            }

            return namespaceUri + "|" + (int)id.IdType + "|" + text;
        }
    }
}
