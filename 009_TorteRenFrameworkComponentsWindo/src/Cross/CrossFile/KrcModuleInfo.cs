/*
 * Describes one controller module by its KRC: path. It fetches item and module properties lazily
 * through the synchronous controller commands and caches each result until Refresh clears it. The
 * CreateContent overloads create the file on the controller and then open it, while the
 * OpenContent overloads only open it; each returns a KrcFileContent for FullName. KrcFileStream
 * uses Exists and IsKrlModule to choose buffered access, and CreateContent or OpenContent to hold
 * the content handle while the stream is open.
 */
using System;
using System.Globalization;
using System.IO;
using JetBrains.Annotations;
using TorteRen.Framework.Components.Windows.KSS.Cross.CrossKrc;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.CrossFile
{
    public class KrcModuleInfo
    {
        private readonly bool isKrcPath;
        private readonly KrcFileSystem krcFileSystem;
        /// <summary>
        /// Cached property query results; null means not fetched yet, or cleared by Refresh.
        /// </summary>
        private ItemProperties? krcData;
        /// <summary>
        /// Created on first access and kept across Refresh.
        /// </summary>
        private KrlUserAttributeCollection krlUserAttributes;
        private ModuleProperties? moduleData;

        /// <summary>
        /// Throws unless the path is a KRC path. KrcPath and FullName both hold the expanded name
        /// without an added extension, so a name given without one keeps none.
        /// </summary>
        public KrcModuleInfo([NotNull] KrcFileSystem krcFileSystem, string path)
        {
            this.krcFileSystem = krcFileSystem ?? throw new ArgumentNullException(nameof(krcFileSystem));
            krcFileSystem.VerifyIsKrcPath(path, true, nameof(path));
            isKrcPath = true;
            KrcPath = krcFileSystem.ExpandToKrcPath(path);
            krcFileSystem.Path.GetFileName(path);
            FullName = krcFileSystem.ExpandToKrcPath(path);
        }

        /// <summary>
        /// Not cached; each call asks the file facade again.
        /// </summary>
        public bool Exists => krcFileSystem.File.Exists(KrcPath);
        public string FullName { get; }

        /// <summary>
        /// Triggers the cached KrcInfo query on first use.
        /// </summary>
        public bool IsKrlModule => KrcInfo.ItemType == ItemTypes.Module;

        public ItemProperties KrcInfo
        {
            get
            {
                if (!krcData.HasValue)
                {
                    krcData = KrcSyncFileCommands.GetProperties(KrcPath, ItemPropertyFlags.All);
                }
                return krcData.Value;
            }
        }

        public string KrcPath { get; }

        public ModuleProperties KrlModuleInfo
        {
            get
            {
                if (!moduleData.HasValue)
                {
                    // Expanding again leaves a KRC: path unchanged.
                    string krcPath = krcFileSystem.ExpandToKrcPath(KrcPath);
                    moduleData = KrcSyncModuleCommands.GetProperties(krcPath, ModuleInfoPropertyFlags.All);
                }
                return moduleData.Value;
            }
        }

        public KrlUserAttributeCollection KrlUserAttributes => krlUserAttributes ?? (krlUserAttributes = new KrlUserAttributeCollection(KrcPath));

        public long Length
        {
            get
            {
                // The constructor sets isKrcPath to true, so the length comes from the controller
                // properties.
                if (!isKrcPath) return new FileInfo(FullName).Length;
                return KrcInfo.Length;
            }
        }

        public KrcFileContent CreateContent()
        {
            return CreateContent(false);
        }

        /// <summary>
        /// The part comes from the extension: .src, .sub and .dat map to SRC, SUB and DAT. A name
        /// that is not a valid module name is created with ModuleParts.Unknown.
        /// </summary>
        public KrcFileContent CreateContent(bool createAlways)
        {
            var modulePart = ModuleParts.Unknown;
            if (krcFileSystem.IsValidKrlModuleName(FullName))
            {
                var extension = (System.IO.Path.GetExtension(FullName) ?? string.Empty).ToLower(CultureInfo.InvariantCulture);
                switch (extension)
                {
                    case ".src":
                        modulePart = ModuleParts.SRC;
                        break;
                    case ".sub":
                        modulePart = ModuleParts.SUB;
                        break;
                    case ".dat":
                        modulePart = ModuleParts.DAT;
                        break;
                    default:
                        modulePart = ModuleParts.SRCDAT;
                        break;
                }
            }
            return CreateContent(ItemTypes.Module, modulePart, string.Empty, createAlways);
        }

        public KrcFileContent CreateContent(ModuleParts modulePart, bool createAlways)
        {
            return CreateContent(ItemTypes.Module, modulePart, string.Empty, createAlways);
        }

        public KrcFileContent CreateContent(string templateName, bool createAlways)
        {
            return CreateContent(ItemTypes.Module, ModuleParts.Template, templateName, createAlways);
        }

        /// <summary>
        /// Creates the item on the controller, then opens it ReadWrite in FullEdit; if CreateFile
        /// throws, no content is opened.
        /// </summary>
        public KrcFileContent CreateContent(ItemTypes type, ModuleParts modulePart, string templateName, bool createAlways)
        {
            KrcSyncFileCommands.CreateFile(FullName, type, modulePart, templateName, createAlways);
            return new KrcFileContent(krcFileSystem, FullName, OpenModes.ReadWrite, EditModes.FullEdit);
        }

        /// <summary>
        /// Opens without creating, in ReadWrite and FullEdit by default.
        /// </summary>
        public KrcFileContent OpenContent()
        {
            return new KrcFileContent(krcFileSystem, FullName, OpenModes.ReadWrite, EditModes.FullEdit);
        }

        public KrcFileContent OpenContent(OpenModes openMode)
        {
            return new KrcFileContent(krcFileSystem, FullName, openMode, EditModes.FullEdit);
        }

        public KrcFileContent OpenContent(OpenModes openMode, EditModes editMode)
        {
            return new KrcFileContent(krcFileSystem, FullName, openMode, editMode);
        }

        public KrcFileContent OpenContent(OpenModes openMode, EditModes editMode, string errorCodeModule, string errorCodeKey)
        {
            return new KrcFileContent(krcFileSystem, FullName, openMode, editMode, errorCodeModule, errorCodeKey);
        }

        /// <summary>
        /// Drops both cached property sets so the next access queries the controller again; the
        /// user attribute collection is kept.
        /// </summary>
        public void Refresh()
        {
            moduleData = null;
            krcData = null;
        }
    }
}
