// Stand-in for the OPC UA server SDK (NormeTra.UaServer): the reflection over [UaInstanceDeclaration] properties that maps model instances onto nodes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NormeTra.UaBase;

namespace NormeTra.UaServer.Model
{
    /// A property reached from the mapped instance through a chain of nested model properties.
    public class ModelPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyInfo[] m_chain;

        public ModelPropertyDescriptor(PropertyInfo[] chain) : base(chain[chain.Length - 1].Name, null)
        {
            m_chain = chain;
        }

        public override Type ComponentType => m_chain[0].DeclaringType;
        public override bool IsReadOnly => !m_chain[m_chain.Length - 1].CanWrite;
        public override Type PropertyType => m_chain[m_chain.Length - 1].PropertyType;

        /// The object that owns the last property of the chain (null when a link of the chain is null).
        public object GetOwner(object component)
        {
            object owner = component;
            for (int ii = 0; ii < m_chain.Length - 1 && owner != null; ii++)
            {
                owner = m_chain[ii].GetValue(owner);
            }
            return owner;
        }

        public override object GetValue(object component)
        {
            object owner = GetOwner(component);
            return owner == null ? null : m_chain[m_chain.Length - 1].GetValue(owner);
        }

        public override void SetValue(object component, object value)
        {
            object owner = GetOwner(component);
            if (owner == null)
            {
                throw new StatusException(StatusCodes.BadNoData);
            }
            m_chain[m_chain.Length - 1].SetValue(owner, value);
        }

        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) => false;
    }

    public static class ModelMapper
    {
        /// Builds the mappings of the instance: one per [UaInstanceDeclaration] property (browse name = property name), nested object models recursively, a variable model's IsValue property as the variable's value.
        public static ModelHandle CreateModelHandle(StringTable namespaceUris, object instance, IModelMapper mapper)
        {
            ModelHandle handle = new ModelHandle(instance, mapper);
            AddMappings(handle, namespaceUris, instance.GetType(), new List<QualifiedName>(), new List<PropertyInfo>(), 0);
            return handle;
        }

        public static DataValue GetValue(IMapperContext context, ModelHandle handle, ModelMapping mapping)
        {
            if (handle.Instance is BaseObjectModel objectModel)
            {
                return objectModel.GetValue(context, mapping);
            }

            if (handle.Instance is BaseDataVariableModel variableModel)
            {
                return variableModel.GetValue(context, mapping);
            }

            return ReadProperty(handle.Instance, mapping);
        }

        public static bool SetValue(IMapperContext context, ModelHandle handle, ModelMapping mapping, DataValue value)
        {
            if (handle.Instance is BaseObjectModel objectModel)
            {
                return objectModel.SetValue(context, mapping, value);
            }

            if (handle.Instance is BaseDataVariableModel variableModel)
            {
                return variableModel.SetValue(context, mapping, value);
            }

            return WriteProperty(handle.Instance, mapping, value);
        }

        internal static DataValue ReadProperty(object instance, ModelMapping mapping)
        {
            if (mapping == null)
            {
                return new DataValue(StatusCodes.BadNoData);
            }

            if (StatusCode.IsBad(mapping.StatusCode))
            {
                return new DataValue(mapping.StatusCode);
            }

            if ((mapping.AccessLevel & WellKnownIds.CurrentRead) == 0)
            {
                return new DataValue(StatusCodes.BadNotReadable);
            }

            if (mapping.MappingData is Delegate[] handlers && handlers.Length > 0 && handlers[0] is ModelMappingGetValueHandler handler)
            {
                return handler(null);
            }

            PropertyDescriptor descriptor = mapping.MappingData as PropertyDescriptor;
            if (descriptor == null)
            {
                return new DataValue(StatusCodes.BadNotReadable);
            }

            object value = descriptor.GetValue(instance);
            if (value is DataValue dataValue)
            {
                return dataValue;
            }

            if (value is Variant variant)
            {
                return new DataValue(variant, DateTime.UtcNow);
            }

            if (value is Enum)
            {
                value = Convert.ToInt32(value);
            }

            return new DataValue(new Variant(value), DateTime.UtcNow);
        }

        internal static bool WriteProperty(object instance, ModelMapping mapping, DataValue value)
        {
            PropertyDescriptor descriptor = mapping?.MappingData as PropertyDescriptor;
            if (descriptor == null || descriptor.IsReadOnly)
            {
                return false;
            }

            try
            {
                descriptor.SetValue(instance, ConvertTo(value?.WrappedValue.Value, descriptor.PropertyType));
                return true;
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
            {
                return false;
            }
        }

        private static object ConvertTo(object value, Type targetType)
        {
            if (value == null || targetType.IsInstanceOfType(value))
            {
                return value;
            }

            if (targetType == typeof(Variant))
            {
                return new Variant(value);
            }

            Type underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (underlying.IsEnum)
            {
                return Enum.ToObject(underlying, Convert.ToInt32(value));
            }

            if (value is ExtensionObject extension && extension.Body != null && underlying.IsInstanceOfType(extension.Body))
            {
                return extension.Body;
            }

            return Convert.ChangeType(value, underlying);
        }

        private static void AddMappings(ModelHandle handle, StringTable namespaceUris, Type type, List<QualifiedName> path, List<PropertyInfo> chain, int depth)
        {
            if (depth > 8)
            {
                return;
            }

            foreach (PropertyInfo property in GetDeclarations(type))
            {
                UaInstanceDeclarationAttribute declaration = property.GetCustomAttribute<UaInstanceDeclarationAttribute>(true);
                if (declaration.IsValue)
                {
                    continue;
                }

                int namespaceIndex = String.IsNullOrEmpty(declaration.NamespaceUri) ? 0 : namespaceUris.IndexOf(declaration.NamespaceUri);
                List<QualifiedName> childPath = new List<QualifiedName>(path) { new QualifiedName(property.Name, (ushort)Math.Max(0, namespaceIndex)) };
                List<PropertyInfo> childChain = new List<PropertyInfo>(chain) { property };

                if (typeof(BaseObjectModel).IsAssignableFrom(property.PropertyType))
                {
                    AddMappings(handle, namespaceUris, property.PropertyType, childPath, childChain, depth + 1);
                    continue;
                }

                if (typeof(BaseDataVariableModel).IsAssignableFrom(property.PropertyType))
                {
                    PropertyInfo valueProperty = GetDeclarations(property.PropertyType).FirstOrDefault(p => p.GetCustomAttribute<UaInstanceDeclarationAttribute>(true).IsValue);
                    if (valueProperty != null)
                    {
                        handle.Mappings.Add(CreateMapping(childPath, new List<PropertyInfo>(childChain) { valueProperty }));
                    }
                    AddMappings(handle, namespaceUris, property.PropertyType, childPath, childChain, depth + 1);
                    continue;
                }

                handle.Mappings.Add(CreateMapping(childPath, childChain));
            }
        }

        private static ModelMapping CreateMapping(List<QualifiedName> path, List<PropertyInfo> chain)
        {
            PropertyInfo last = chain[chain.Count - 1];
            return new ModelMapping
            {
                BrowsePath = path.ToArray(),
                AttributeId = Attributes.Value,
                AccessLevel = (byte)(WellKnownIds.CurrentRead | (last.CanWrite && last.SetMethod != null && last.SetMethod.IsPublic ? WellKnownIds.CurrentWrite : 0)),
                StatusCode = StatusCodes.Good,
                MappingData = new ModelPropertyDescriptor(chain.ToArray())
            };
        }

        /// The public [UaInstanceDeclaration] properties; a property redeclared with 'new' hides the base one of the same name.
        private static IEnumerable<PropertyInfo> GetDeclarations(Type type)
        {
            Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                foreach (PropertyInfo property in current.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (property.GetIndexParameters().Length == 0 && !properties.ContainsKey(property.Name) && property.GetCustomAttribute<UaInstanceDeclarationAttribute>(true) != null)
                    {
                        properties[property.Name] = property;
                    }
                }
            }
            return properties.Values;
        }
    }
}
