using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;
using System.Collections;
using System.Collections.Generic;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Lazily loaded view of the user attributes of one KRL file; every add or set is also written
    /// back to that file.
    /// </summary>
    public sealed class KrlUserAttributeCollection : IEnumerable
    {
        #region fields
        /// <summary>
        /// full path of krl file where attributes are saved
        /// </summary>
        private readonly string fileName;

        /// <summary>
        /// ref to parameters
        /// </summary>
        private IDictionary<string, string> parameters;
        #endregion

        #region constructors
        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="fileName">full path of krl file where attributes are saved</param>
        internal KrlUserAttributeCollection(string fileName)
        {
            // The file is not read here; it is read on the first member access.
            this.fileName = fileName;
        }
        #endregion

        #region methods

        public IEnumerator GetEnumerator()
        {
            InitHashtable();
            return parameters.GetEnumerator();
        }

        /// <summary>
        /// get the number of parameter contained inside collection
        /// </summary>
        public int Count
        {
            get
            {
                InitHashtable();
                return parameters.Count;
            }
        }

        /// <summary>
        /// get the list of names defined inside collection
        /// </summary>
        public ICollection<string> Names
        {
            get
            {
                InitHashtable();
                return parameters.Keys;
            }
        }

        /// <summary>
        /// get the list of values defined inside collection
        /// </summary>
        public ICollection<string> Values
        {
            get
            {
                InitHashtable();
                return parameters.Values;
            }
        }

        /// <summary>
        /// get/set parameter with given name
        /// </summary>
        /// <param name="name">parameter name</param>
        /// <returns>parameter value of enetr on valid name</returns>
        public string this[string name]
        {
            get
            {
                InitHashtable();
                // Throws for an unknown name, as the dictionary does; check with ContainsName
                // first.
                return this.parameters[name];
            }
            set
            {
                InitHashtable();
                this.parameters[name] = value;
                // The in-memory value is changed before the file write, so if the write throws,
                // the cache already holds the new value.
                KrcSyncModuleCommands.SetUserAttribute(fileName, name, value);
            }
        }

        /// <summary>
        /// add a new parameter inside collection
        /// </summary>
        /// <param name="name">parameter name</param>
        /// <param name="value">parameter value</param>
        public void Add(string name, string value)
        {
            InitHashtable();
            // A duplicate name throws here, before anything is written to the file.
            this.parameters.Add(name, value);
            KrcSyncModuleCommands.SetUserAttribute(fileName, name, value);
        }

        /// <summary>
        /// check if collection contains a parameter with 
        /// given name
        /// </summary>
        /// <param name="name">parameter name to check</param>
        /// <returns>true if parameter is part of collection, else false</returns>
        public bool ContainsName(string name)
        {
            InitHashtable();
            return this.parameters.ContainsKey(name);
        }

        /// <summary>
        /// init inner list
        /// </summary>
        private void InitHashtable()
        {
            // The list is read from the file only once, so later changes made to the file by other
            // means are not seen.
            if (this.parameters == null)
            {
                this.parameters = KrcSyncModuleCommands.UserAttributesList(fileName);
            }
        }
        #endregion
    }
}
