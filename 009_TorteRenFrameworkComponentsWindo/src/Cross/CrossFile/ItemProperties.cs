namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    using System;
    using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

    /// <summary>
    ///   <para>Contains the properties of a folder or a file.</para>
    /// </summary>
    public struct ItemProperties
    {
        #region Constructors

        internal ItemProperties(
            Int32 itemType,
            String name,
            Int32 lowSize,
            Int32 highSize,
            Int32 attributes,
            Int32 lowTimeCreated,
            Int32 highTimeCreated,
            Int32 biasCreated,
            Int32 lowTimeAccess,
            Int32 highTimeAccess,
            Int32 biasAccess,
            Int32 lowTimeModified,
            Int32 highTimeModified,
            Int32 biasModified,
            Int32 editMode)
        {
            this.ItemType = (ItemTypes) itemType;
            this.Name = name;
            // Size arrives as two 32-bit halves. High is passed first, so high 1 and low 0 would
            // give 4294967296 bytes if HiLowToInt64 combines them as its name reads.
            this.Length = AdsConvert.HiLowToInt64(highSize, lowSize);
            this.Attributes = (ItemAttributes) attributes;
            // Each timestamp is passed as high word, low word, bias, which is the reverse of the
            // constructor's low/high parameter order.
            this.CreationTime = AdsConvert.ToDateTime(highTimeCreated, lowTimeCreated, biasCreated);
            this.LastAccessTime = AdsConvert.ToDateTime(highTimeAccess, lowTimeAccess, biasAccess);
            this.LastWriteTime = AdsConvert.ToDateTime(highTimeModified, lowTimeModified, biasModified);
            this.EditMode = (EditModes) editMode;
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        ///   <para>File attributes </para>
        /// </summary>
        public ItemAttributes Attributes;

        /// <summary>
        ///   <para>creation time</para>
        /// </summary>
        public DateTime CreationTime;

        /// <summary>
        ///   <para>protection mode of file</para>
        /// </summary>
        public EditModes EditMode;

        /// <summary>
        ///   <para>Specifies if it is a file or folder.</para>
        /// </summary>
        public ItemTypes ItemType;

        /// <summary>
        ///   <para>last access time</para>
        /// </summary>
        public DateTime LastAccessTime;

        /// <summary>
        ///   <para>last modified time</para>
        /// </summary>
        public DateTime LastWriteTime;

        /// <summary>
        ///   <para>file size</para>
        /// </summary>
        public Int64 Length;

        /// <summary>
        ///   <para>file name</para>
        /// </summary>
        public String Name;

        #endregion Fields
    }
}
