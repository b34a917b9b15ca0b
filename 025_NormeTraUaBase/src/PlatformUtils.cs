using System;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


namespace NormeTra.UaBase
{
	/// <summary>
	/// A set of utilityy functions that are platform independent.
	/// </summary>
    public static class PlatformUtils
    {
        #region Reflection Utilities

        /// <summary>
        /// Gets the entry assembly.
        /// </summary>
        public static Assembly GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }
        
        /// <summary>
        /// Gets the assembly.
        /// </summary>
        public static Assembly GetAssembly(Type type)
        {
            return type.Assembly;
        }
        
        /// <summary>
        /// Gets the module.
        /// </summary>
        public static Module GetModule(Type type)
        {
            return type.Module;
        }
        
        /// <summary>
        /// Loads the assembly using onlt the name.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        public static Assembly LoadAssembly(string assemblyName)
        {
            return Assembly.Load(
                assemblyName);
        }
        #endregion

        #region File Utilities
        /// <summary>
        /// Returns the file name for the executable.
        /// </summary>
        public static string GetExecutableFileName()
        {
            // This always returns an empty string, not a real file name.
            return String.Empty;
        }
        
        /// <summary>
        /// Returns the current working directory.
        /// </summary>
        public static string GetCurrentDirectory()
        {
            return Environment.CurrentDirectory;
        }
        #endregion
        
        #region Type Utilities
        /// <summary>
        /// Gets the base type.
        /// </summary>
        public static Type GetBaseType(Type type)
        {
            return type.GetTypeInfo().BaseType;
        }
        
        /// <summary>
        /// Determines whether the instance of the a type can be assigned to an the type indicated by its type argument.
        /// </summary>
        public static bool IsAssignableFrom(Type type, Type target)
        {
            // A null target returns false instead of throwing.
            if (target == null)
            {
                return false;
            }
            
            return type.GetTypeInfo().IsAssignableFrom(target.GetTypeInfo());
        }
        
        /// <summary>
        /// Gets the generic arguments.
        /// </summary>
        public static Type[] GetGenericArguments(Type type)
        {
            return type.GetGenericArguments();
        }
        
        /// <summary>
        /// Gets the fields.
        /// </summary>
        public static System.Reflection.FieldInfo[] GetFields(Type type, System.Reflection.BindingFlags flags)
        {
            return type.GetFields(flags);
        }
        
        /// <summary>
        /// Gets the types.
        /// </summary>
        public static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            return assembly.ExportedTypes;
        }
        
        /// <summary>
        /// Returns true if the object is a type of the specifed type.
        /// </summary>
        public static bool IsInstanceOfType(Type type, object value)
        {
            // A null value is never an instance of any type.
            if (value == null)
            {
                return false;
            }
            
            return type.GetTypeInfo().IsAssignableFrom(value.GetType().GetTypeInfo());
        }
        #endregion

        #region Crypto Utilities

        /// <summary>
        /// Gets the public key size.
        /// </summary>
        public static int GetPublicKeySize(ICertificate certificate)
        {
            // This uses the X509 PublicKey.Key accessor; for RSA certificates KeySize is given in
            // bits, for example 2048.
            return certificate.InternalCertificate.PublicKey.Key.KeySize;
        }

        /// <summary>
        /// Gets the public key.
        /// </summary>
        public static RSA GetPublicKey(ICertificate certificate)
        {
            // Returns null for non-RSA keys instead of throwing.
            return certificate.InternalCertificate.PublicKey.Key as RSA;
        }

        /// <summary>
        /// Gets the private key.
        /// </summary>
        public static RSA GetPrivateKey(ICertificate certificate)
        {
            // Returns null when there is no private key or the key is not RSA.
            return certificate.InternalCertificate.PrivateKey as RSA;
        }
        #endregion

        #region Attribute utilities
        /// <summary>
        /// Returns true if the type is a value type.
        /// </summary>
        public static bool IsValueType(Type type)
        {
            return type.GetTypeInfo().IsValueType;
        }

        /// <summary>
        /// Returns true if the type is a generic.
        /// </summary>
        public static bool IsGenericType(Type type)
        {
            return type.GetTypeInfo().IsGenericType;
        }

        /// <summary>
        /// Returns true if the type is an enum.
        /// </summary>
        public static bool IsEnum(Type type)
        {
            return type.GetTypeInfo().IsEnum;
        }

        /// <summary>
        /// Returns true if the type is an abstract.
        /// </summary>
        public static bool IsAbstract(Type type)
        {
            return type.GetTypeInfo().IsAbstract;
        }

        /// <summary>
        /// Gets the custom attributes for an assembly.
        /// </summary>
        public static object[] GetCustomAttributes(Assembly assembly, bool inherit)
        {
            return assembly.GetCustomAttributes(inherit);
        }

        /// <summary>
        /// Gets the custom attributes for a type.
        /// </summary>
        public static object[] GetCustomAttributes(Type type, bool inherit = false)
        {            
            return type.GetCustomAttributes(inherit);
        }
        #endregion

        #region OS specific Utilities
        /// <summary>
        /// Maps the special folder path.
        /// </summary>
        public static string MapSpecialFolderPath(string folder)
        {                        
            // Parsing ignores case, so "commonapplicationdata" matches; an unknown name throws
            // ArgumentException.
            Environment.SpecialFolder result = (Environment.SpecialFolder)Enum.Parse(
                typeof(Environment.SpecialFolder),
                folder,
                true);

            return Environment.GetFolderPath(result);
        }

        /// <summary>
        /// Writes to the event log.
        /// </summary>
        public static void WriteEventLog(ApplicationInstanceBase application, string message, LogEntryType type)
        {
            // always off
        }
        #endregion

        #region XML Utilities
        /// <summary>
        /// Loads the element content into an instance of the indicated type.
        /// </summary>
        public static T XmlElementContent<T>(XmlElement element)
        {
            // parse the XML with the XmlSerializer
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            XmlNodeReader reader = new XmlNodeReader(element);
            // The root element must match the serializer's expected root for type T, or
            // Deserialize throws InvalidOperationException.
            return (T)serializer.Deserialize(reader);
        }
        #endregion

        #region Path Utilities
        /// <summary>
        /// Combines two paths.
        /// </summary>
        public static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// Combines several paths.
        /// </summary>
        public static string CombinePath(params string[] paths)
        {
            // A rooted segment later in the array discards the segments before it, as Path.Combine
            // does.
            return Path.Combine(paths);
        }
        #endregion

        #region LogEntryType
        /// <summary>
        /// The type of log entry.
        /// </summary>
        public enum LogEntryType
        {
            /// <summary>
            /// The log entry is an information message.
            /// </summary>
            Information
        }
        #endregion
    }
}
