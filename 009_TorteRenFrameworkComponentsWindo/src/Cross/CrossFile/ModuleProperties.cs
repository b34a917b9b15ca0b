namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    /// <summary>
    /// Structure which describes the module Properties  
    /// </summary>
    public struct ModuleProperties
    {
        /// <summary>
        /// Changed - Module changed since last compilation
        /// </summary>
        public bool Changed;

        /// <summary>
        /// comment text
        /// </summary>
        public string Comment;

        /// <summary>
        /// data buffer length of the compiled module
        /// </summary>
        public int DataSize;

        /// <summary>
        /// Errors - the sources are memorized, setting to "true" acts like a reset command
        /// code must be late on true! (after writing FileTime) 
        /// </summary>
        public bool Errors;
            
        /// <summary>
        /// HasData - the sources are already compiled
        /// </summary>
        public bool HasData;

        /// <summary>
        /// state of the channel for references from the standard interpreter
        /// </summary>
        public ItemStates ItemState0;

        /// <summary>
        /// state of the channel for references from the submit interpreter
        /// </summary>
        public ItemStates ItemState1;

        /// <summary>
        /// OldParent - module saved in old directory; not used
        /// </summary>
        public bool OldParent;

        /// <summary>
        /// Parent - module is in parent path of the module interface and this path is locked
        /// </summary>
        public bool Parent;

        /// <summary>
        /// Predefined visibility flag
        /// </summary>
        public bool Predefined;

        /// <summary>
        /// Readable - module currently locked for writing or its buffer is invalidated
        /// bit was setable in write mode or after buffer release, delayed action;
        /// setting to true acts like a buffer release with the next GetProperties;
        /// if the object is marked "write" it is allowed to read the modeule; "Readable" is true, 
        /// but writing is only allowed after the corresponding "ReadBuffer". If the file has been
        /// opened for writing on the submit interpreter, the standard interpreter can set the property
        /// "Readable" to "false", until the submit "write" is complete. During write access on the std
        /// intepreter the submit type "read" is activated  
        /// </summary>
        public bool Readable;

        /// <summary>
        /// Release number of the module
        /// </summary>
        public int Release;

        /// <summary>
        /// SonCounter - counter for PFC directory entries.
        /// </summary>
        public int SonCounter;

        /// <summary>
        /// SourceSize - size of the module sources (K-code = ItemType.KrlModule types); maybe
        /// resolved after "Read" mode with "ResetModuleCounter"
        /// </summary>
        public int SourceSize;

        /// <summary>
        /// SourceType - source type of the module; the KrlModule with source type Src or Sub
        /// is implemented.
        /// </summary>
        public SourceTypes SourceType;

        /// <summary>
        /// user string of modul
        /// </summary>
        public string User;

        /// <summary>
        /// Visible flag; setting to "false" acts like special Object "delete".
        /// </summary>
        public bool Visible;
    }
}
