using System;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// Manages the security scopes available on the server.
    /// </summary>
    public class DefaultScopeMapper : IScopeMapper
    {
        #region Private Members
                
        private List<string> m_scopes;
        #endregion
        
        #region Public Members
        /// <summary>
        /// Initializes the object.
        /// </summary>
        public DefaultScopeMapper()
        {
            // The position in this list is the id. This starting order fixes Anonymous = 0,
            // Administrator = 1 and SecurityAdmin = 2, which match the values from
            // GetAdministratorScopes.
            m_scopes = new List<string>();
            m_scopes.Add("Anonymous");
            m_scopes.Add("Administrator");
            m_scopes.Add("SecurityAdmin");
            m_scopes.Add("ConfigurationAdmin");
            m_scopes.Add("Operator");
            m_scopes.Add("Observer");
        }
        #endregion
        
        #region IScopeMapper Members
        /// <summary>
        /// Returns the ID for a group.
        /// </summary>
        public uint GroupId(string name)
        {
            return FromString(name);
        }
        
        /// <summary>
        /// Returns the groups that identify administrators.
        /// </summary>
        public void GetAdministratorScopes(out uint administrator, out uint securityAdmin)
        {            
            administrator = 1;
            securityAdmin = 2;
        }

        /// <summary>
        /// Returns the ID for a user.
        /// </summary>
        public uint UserId(string name)
        {
            return FromString(name);
        }
        #endregion
        
        #region Private Methods
        /// <summary>
        /// Computes the index for a name.
        /// </summary>
        private uint FromString(string name)
        {
            // Lookup is case-sensitive. An unknown name is appended and gets the next id, so ids
            // depend on first-use order within this instance. Groups and users share one list, so
            // a group and a user with the same name get the same id.
            int index = m_scopes.IndexOf(name);

            if (index == -1)
            {
                index = m_scopes.Count;
                m_scopes.Add(name);
            }
            
            return (uint)index;
        }
        #endregion
    }
}
