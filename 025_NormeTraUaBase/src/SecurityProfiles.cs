using System.Reflection;

namespace NormeTra.UaBase
{
    /// <summary>
    /// URIs for well known security profiles.
    /// </summary>
    public static class SecurityProfiles
    {
        /// <summary>
        /// The base URI for a security profile description.
        /// </summary>
        public const string BaseUri = "http://opcfoundation.org/UA/SecurityPolicy#";

        /// <summary>
        /// Null security policy.
        /// </summary>
        public const string None = BaseUri + "None";

        /// <summary>
        /// Basic128Rsa15 security policy.
        /// </summary>
        public const string Basic128Rsa15 = BaseUri + "Basic128Rsa15";

        /// <summary>
        /// Basic256 security policy.
        /// </summary>
        public const string Basic256 = BaseUri + "Basic256";

        /// <summary>
        /// Https security policy.
        /// </summary>
        public const string Https = BaseUri + "Https";

        /// <summary>
        /// Basic256Sha256 security policy.
        /// </summary>
        public const string Basic256Sha256 = BaseUri + "Basic256Sha256";

        /// <summary>
        /// Aes128Sha256RsaOaep security policy.
        /// </summary>
        public const string Aes128Sha256RsaOaep = BaseUri + "Aes128_Sha256_RsaOaep";

        /// <summary>
        /// Aes256Sha256RsaPss security policy.
        /// </summary>
        public const string Aes256Sha256RsaPss = BaseUri + "Aes256_Sha256_RsaPss";

        /// <summary>
        /// Gets the security policy uri given a display name.
        /// </summary>
        public static string GetUri(string displayName)
        {
            // Reflection reads every public static field, so BaseUri is also a valid name here.
            // Any new public constant becomes a known policy without further code.
            FieldInfo[] fields = typeof(SecurityProfiles).GetFields(BindingFlags.Static | BindingFlags.Public);

            foreach (FieldInfo field in fields)
            {
                // Exact, case-sensitive name match. For example, "Basic256Sha256" gives BaseUri +
                // "Basic256Sha256". Unknown names give null.
                if (field.Name == displayName)
                {
                    // The argument to GetValue is ignored for static fields.
                    return (string)field.GetValue(typeof(SecurityProfiles));
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the display name given a security policy uri.
        /// </summary>
        public static string GetDisplayName(string policyUri)
        {
            FieldInfo[] fields = typeof(SecurityProfiles).GetFields(BindingFlags.Static | BindingFlags.Public);

            foreach (FieldInfo field in fields)
            {
                // BaseUri is a field too, so passing it returns "BaseUri". Unmatched URIs give
                // null.
                if (policyUri == (string)field.GetValue(typeof(SecurityProfiles)))
                {
                    return field.Name;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the list of display names for security policies.
        /// </summary>
        public static string[] GetDisplayNames()
        {
            // The list is built from the same reflected fields, so it includes "BaseUri". Its
            // order follows GetFields, which is not guaranteed.
            FieldInfo[] fields = typeof(SecurityProfiles).GetFields(BindingFlags.Static | BindingFlags.Public);

            int count = 0;
            string[] name = new string[fields.Length];

            foreach (FieldInfo field in fields)
            {
                name[count++] = field.Name;
            }

            return name;
        }
    }
}
