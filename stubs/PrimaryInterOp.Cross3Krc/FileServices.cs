// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the file services SyncFile and
// AsyncFile over the simulated controller's folder (see ControllerFiles). Copy flags honoured: Recursive (8),
// OverwriteExist (64), OverwriteReadonly (4096); delete flag DeleteAlways (1); the other flags change nothing here.
// The served folder is its own mirror, so SynchronizeMirror has nothing to copy. NameList gives the names relative
// to the listed folder and, per name, its item type as info.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrimaryInterOp.Cross3Krc
{
    internal sealed class SyncFileService : KrcService, ICKSyncFile2
    {
        private const int Recursive = 8, OverwriteExist = 64, OverwriteReadonly = 4096, DeleteAlways = 1;
        private const int ReadOnlyAttribute = 1, SystemAttribute = 2, HiddenAttribute = 4, ArchiveAttribute = 16, DirectoryAttribute = 32;
        private const int ModuleSub = 1, ModuleSrc = 2, ModuleDat = 4;
        private const int EditReadOnly = 3;

        public SyncFileService(string client) : base(client)
        {
        }

        public void Copy(string bstrSource, string bstrDestination, int nFlags) => Sync(() => Transfer(bstrSource, bstrDestination, nFlags, false));

        public void Move(string bstrSource, string bstrDestination, int nFlags) => Sync(() => Transfer(bstrSource, bstrDestination, nFlags, true));

        public object CopyFile2Mem(string bstrSource, int nFlags) => Sync(() =>
        {
            var local = ControllerFiles.Local(bstrSource);
            return File.Exists(local) ? File.ReadAllBytes(local) : throw ControllerFiles.NotFound(bstrSource);
        });

        public void CopyMem2File(byte[] varContents, string bstrDestination, int nFlags) => Sync(() =>
        {
            var local = ControllerFiles.Local(bstrDestination);
            ControllerFiles.CheckParent(local, bstrDestination);
            MakeWritable(local, bstrDestination, nFlags);
            File.WriteAllBytes(local, varContents ?? Array.Empty<byte>());
        });

        public void Create(string bstrFullName, Enum eItemType, Enum eModulePart, string bstrTemplate, bool bCreateAlways) => Sync(() =>
        {
            var local = ControllerFiles.Local(bstrFullName);
            ControllerFiles.CheckParent(local, bstrFullName);
            int type = Convert.ToInt32(eItemType);
            if ((type & ControllerFiles.Dir) != 0)
            {
                if (Directory.Exists(local) && !bCreateAlways)
                {
                    throw ControllerFiles.Exists(bstrFullName);
                }

                Directory.CreateDirectory(local);
                return;
            }

            var template = string.IsNullOrEmpty(bstrTemplate) ? new List<string>() : ControllerFiles.ExistingItems(bstrTemplate);
            if ((type & ControllerFiles.Module) == 0)
            {
                CreateFile(local, bstrFullName, bCreateAlways, template.Count > 0 ? File.ReadAllBytes(template[0]) : Array.Empty<byte>());
                return;
            }

            int parts = Convert.ToInt32(eModulePart);
            var module = Path.Combine(Path.GetDirectoryName(local), Path.GetFileNameWithoutExtension(local));
            var given = Path.GetExtension(local);
            var name = Path.GetFileName(module);
            foreach (var (extension, part) in new[] { (".src", ModuleSrc), (".sub", ModuleSub), (".dat", ModuleDat) })
            {
                if ((parts & part) == 0)
                {
                    continue;
                }

                var source = template.FirstOrDefault(t => string.Equals(Path.GetExtension(t), extension, StringComparison.OrdinalIgnoreCase));
                var text = source == null
                    ? (extension == ".dat" ? $"DEFDAT {name}\r\nENDDAT\r\n" : $"DEF {name}()\r\nEND\r\n")
                    : Regex.Replace(File.ReadAllText(source), @"^(\s*(?:GLOBAL\s+)?DEF(?:DAT)?\s+)" + Regex.Escape(Path.GetFileNameWithoutExtension(source)) + @"\b",
                        "${1}" + name, RegexOptions.Multiline | RegexOptions.IgnoreCase);
                CreateFile(module + Spelled(extension, given), bstrFullName, bCreateAlways, System.Text.Encoding.UTF8.GetBytes(text));
            }
        });

        public void Delete(string bstrFullName, bool bDeleteAlways) => Delete2(bstrFullName, bDeleteAlways ? DeleteAlways : 0);

        internal void Delete2(string fullName, int flags) => Sync(() =>
        {
            bool always = (flags & DeleteAlways) != 0;
            foreach (var item in ControllerFiles.ExistingItems(fullName))
            {
                ControllerEdit.CheckNotOpen(item, fullName);
                if (Directory.Exists(item))
                {
                    if (!always && Directory.EnumerateFileSystemEntries(item).Any())
                    {
                        throw new ControllerError("KrcFileLib", "DirectoryNotEmpty", 7, fullName);
                    }

                    Directory.Delete(item, true);
                    continue;
                }

                if (File.GetAttributes(item).HasFlag(FileAttributes.ReadOnly))
                {
                    if (!always)
                    {
                        throw ControllerFiles.ReadOnly(fullName);
                    }

                    File.SetAttributes(item, FileAttributes.Normal);
                }

                File.Delete(item);
            }
        });

        public string GetFullName(string bstrKrcName) => Sync(() =>
        {
            if (bstrKrcName.IndexOfAny(new[] { '\\', '/', ':' }) >= 0)
            {
                return @"KRC:\" + string.Join(@"\", ControllerFiles.Segments(bstrKrcName));
            }

            bool module = !Path.HasExtension(bstrKrcName);
            var match = Directory.Exists(ControllerFiles.Root)
                ? Directory.EnumerateFiles(ControllerFiles.Root, "*", SearchOption.AllDirectories)
                           .Where(f => string.Equals(module ? Path.GetFileNameWithoutExtension(f) : Path.GetFileName(f), bstrKrcName, StringComparison.OrdinalIgnoreCase)
                                       && (!module || ControllerFiles.ModuleExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())))
                           .OrderBy(f => f.Length)
                           .FirstOrDefault()
                : null;
            return match == null
                ? throw ControllerFiles.NotFound(bstrKrcName)
                : ControllerFiles.KrcName(module ? Path.Combine(Path.GetDirectoryName(match), Path.GetFileNameWithoutExtension(match)) : match);
        });

        public string GetKrcName(string bstrFullName) => Sync(() => "/" + string.Join("/", ControllerFiles.Segments(bstrFullName)));

        public void GetProperties(string bstrName, int nMask, ref int nItemType, ref string bstrName2, ref int nLowSize, ref int nHighSize,
            ref int nAttributes, ref int nLowTimeCreated, ref int nHighTimeCreated, ref int nBiasCreated, ref int nLowTimeAccess,
            ref int nHighTimeAccess, ref int nBiasAccess, ref int nLowTimeModified, ref int nHighTimeModified, ref int nBiasModified,
            ref int nEditMode)
        {
            var p = Properties(bstrName);
            if ((nMask & 1) != 0) nItemType = p.ItemType;
            if ((nMask & 2) != 0) bstrName2 = p.Name;
            if ((nMask & 4) != 0) (nLowSize, nHighSize) = ((int)(p.Size & 0xffffffff), (int)(p.Size >> 32));
            if ((nMask & 8) != 0) nAttributes = p.Attributes;
            if ((nMask & 16) != 0) Stamp(p.Created, out nHighTimeCreated, out nLowTimeCreated, out nBiasCreated);
            if ((nMask & 32) != 0) Stamp(p.Accessed, out nHighTimeAccess, out nLowTimeAccess, out nBiasAccess);
            if ((nMask & 64) != 0) Stamp(p.Modified, out nHighTimeModified, out nLowTimeModified, out nBiasModified);
            if ((nMask & 128) != 0) nEditMode = p.EditMode;
        }

        internal (int ItemType, string Name, long Size, int Attributes, DateTime Created, DateTime Accessed, DateTime Modified, int EditMode) Properties(string name) => Sync(() =>
        {
            var local = ControllerFiles.Local(name);
            var items = ControllerFiles.ExistingItems(name);
            var attributes = items.Select(File.GetAttributes).Aggregate((a, b) => a | b);
            int itemAttributes = (attributes.HasFlag(FileAttributes.ReadOnly) ? ReadOnlyAttribute : 0)
                                 | (attributes.HasFlag(FileAttributes.System) ? SystemAttribute : 0)
                                 | (attributes.HasFlag(FileAttributes.Hidden) ? HiddenAttribute : 0)
                                 | (attributes.HasFlag(FileAttributes.Archive) ? ArchiveAttribute : 0)
                                 | (attributes.HasFlag(FileAttributes.Directory) ? DirectoryAttribute : 0);
            return (ControllerFiles.ItemType(local), Path.GetFileName(local),
                items.Where(File.Exists).Sum(i => new FileInfo(i).Length), itemAttributes,
                items.Min(File.GetCreationTimeUtc), items.Max(File.GetLastAccessTimeUtc), items.Max(File.GetLastWriteTimeUtc),
                (itemAttributes & ReadOnlyAttribute) != 0 ? EditReadOnly : 0);
        });

        public void NameList(string bstrPath, int nItemType, int nFlags, ref object varNames, ref object varInfos)
        {
            var list = List(bstrPath, nItemType, nFlags);
            varNames = list.Select(e => e.Name).ToArray();
            varInfos = list.Select(e => e.Type.ToString()).ToArray();
        }

        internal List<(string Name, int Type)> List(string path, int itemType, int flags) => Sync(() =>
        {
            var folder = ControllerFiles.Local(path);
            var pattern = "*";
            if (!Directory.Exists(folder))
            {
                pattern = Path.GetFileName(folder);
                folder = Path.GetDirectoryName(folder);
            }

            if (!Directory.Exists(folder))
            {
                throw ControllerFiles.NotFound(path);
            }

            var options = new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive, RecurseSubdirectories = (flags & 1) != 0, AttributesToSkip = 0 };
            return Directory.EnumerateFileSystemEntries(folder, pattern, options)
                            .Select(e => (Name: Path.GetRelativePath(folder, e).Replace('/', '\\'), Type: ControllerFiles.ItemType(e)))
                            .Where(e => (e.Type & itemType) != 0)
                            .OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase)
                            .ToList();
        });

        public void Restore(string bstrArchive) => Sync(() =>
        {
            var archive = bstrArchive.StartsWith("KRC:", StringComparison.OrdinalIgnoreCase) ? ControllerFiles.Local(bstrArchive) : bstrArchive;
            if (!File.Exists(archive))
            {
                throw ControllerFiles.NotFound(bstrArchive);
            }

            ZipFile.ExtractToDirectory(archive, ControllerFiles.Root, true);
        });

        public void SetAttribute(string bstrFullName, int nAttributes, int nMask) => Sync(() =>
        {
            foreach (var item in ControllerFiles.ExistingItems(bstrFullName))
            {
                var attributes = File.GetAttributes(item);
                foreach (var (bit, attribute) in new[] { (ReadOnlyAttribute, FileAttributes.ReadOnly), (SystemAttribute, FileAttributes.System), (HiddenAttribute, FileAttributes.Hidden), (ArchiveAttribute, FileAttributes.Archive) })
                {
                    if ((nMask & bit) != 0)
                    {
                        attributes = (nAttributes & bit) != 0 ? attributes | attribute : attributes & ~attribute;
                    }
                }

                File.SetAttributes(item, attributes);
            }
        });

        public void SynchronizeMirror() => Sync(() =>
        {
            if (!Directory.Exists(ControllerFiles.Root))
            {
                throw ControllerFiles.NotFound(@"KRC:\");
            }
        });

        private static void Transfer(string source, string destination, int flags, bool move)
        {
            var sourceLocal = ControllerFiles.Local(source);
            var items = ControllerFiles.ExistingItems(source);
            var target = ControllerFiles.Local(destination);
            if (Directory.Exists(target) && !items.Contains(target))
            {
                target = Path.Combine(target, Path.GetFileName(sourceLocal));
            }

            ControllerFiles.CheckParent(target, destination);
            foreach (var item in items)
            {
                var itemTarget = item == sourceLocal ? target : target + Path.GetExtension(item);
                if (Directory.Exists(item))
                {
                    TransferFolder(item, itemTarget, destination, flags, move);
                    continue;
                }

                MakeWritable(itemTarget, destination, flags);
                if (move)
                {
                    ControllerEdit.CheckNotOpen(item, source);
                    File.Move(item, itemTarget, true);
                }
                else
                {
                    File.Copy(item, itemTarget, true);
                }
            }
        }

        /// <summary>A module part's extension as the caller spelled the extension of the name it gave: the same or upper case.</summary>
        private static string Spelled(string extension, string given) =>
            string.Equals(extension, given, StringComparison.OrdinalIgnoreCase) ? given : given.Length > 0 && given == given.ToUpperInvariant() ? extension.ToUpperInvariant() : extension;

        private static void TransferFolder(string folder, string target, string destination, int flags, bool move)
        {
            if (move)
            {
                if (Directory.Exists(target))
                {
                    throw ControllerFiles.Exists(destination);
                }

                Directory.Move(folder, target);
                return;
            }

            Directory.CreateDirectory(target);
            foreach (var file in Directory.EnumerateFiles(folder))
            {
                var fileTarget = Path.Combine(target, Path.GetFileName(file));
                MakeWritable(fileTarget, destination, flags);
                File.Copy(file, fileTarget, true);
            }

            if ((flags & Recursive) != 0)
            {
                foreach (var sub in Directory.EnumerateDirectories(folder))
                {
                    TransferFolder(sub, Path.Combine(target, Path.GetFileName(sub)), destination, flags, false);
                }
            }
        }

        private static void CreateFile(string local, string krcName, bool createAlways, byte[] contents)
        {
            MakeWritable(local, krcName, createAlways ? OverwriteExist : 0);
            File.WriteAllBytes(local, contents);
        }

        /// <summary>Lets an existing target be overwritten only as the flags allow.</summary>
        private static void MakeWritable(string local, string krcName, int flags)
        {
            if (!File.Exists(local))
            {
                return;
            }

            if ((flags & OverwriteExist) == 0)
            {
                throw ControllerFiles.Exists(krcName);
            }

            if (File.GetAttributes(local).HasFlag(FileAttributes.ReadOnly))
            {
                if ((flags & OverwriteReadonly) == 0)
                {
                    throw ControllerFiles.ReadOnly(krcName);
                }

                File.SetAttributes(local, FileAttributes.Normal);
            }

            ControllerEdit.CheckNotOpen(local, krcName);
        }
    }

    internal sealed class AsyncFileService : KrcService, ICKAsyncFile3
    {
        private readonly SyncFileService files;

        public AsyncFileService(string client) : base(client)
        {
            files = new SyncFileService(client);
        }

        public void Copy(ICKCallbackFile pCallback, int nJobId, string bstrSource, string bstrDestination, int nFlags) =>
            Async(pCallback, nJobId, () =>
            {
                files.Copy(bstrSource, bstrDestination, nFlags);
                pCallback.OnCopy(nJobId);
            });

        public void CopyFile2Mem(ICKCallbackFile pCallback, int nJobId, string bstrSource, int nFlags) =>
            Async(pCallback, nJobId, () => pCallback.OnCopyFile2Mem(nJobId, files.CopyFile2Mem(bstrSource, nFlags)));

        public void CopyMem2File(ICKCallbackFile pCallback, int nJobId, byte[] varContents, string bstrDestination, int nFlags) =>
            Async(pCallback, nJobId, () =>
            {
                files.CopyMem2File(varContents, bstrDestination, nFlags);
                pCallback.OnCopyMem2File(nJobId);
            });

        public void Create(ICKCallbackFile pCallback, int nJobId, string bstrFullName, Enum eItemType, Enum eModulePart, string bstrTemplate,
            bool bCreateAlways) =>
            Async(pCallback, nJobId, () =>
            {
                files.Create(bstrFullName, eItemType, eModulePart, bstrTemplate, bCreateAlways);
                pCallback.OnCreate(nJobId);
            });

        public void Delete2(ICKCallbackFile pCallback, int nJobId, string bstrFullName, int nFlags) =>
            Async(pCallback, nJobId, () =>
            {
                files.Delete2(bstrFullName, nFlags);
                pCallback.OnDelete(nJobId);
            });

        public void GetFullName(ICKCallbackFile pCallback, int nJobId, string bstrKrcName) =>
            Async(pCallback, nJobId, () => pCallback.OnGetFullName(nJobId, files.GetFullName(bstrKrcName)));

        public void GetKrcName(ICKCallbackFile pCallback, int nJobId, string bstrFullName) =>
            Async(pCallback, nJobId, () => pCallback.OnGetKrcName(nJobId, files.GetKrcName(bstrFullName)));

        public void GetProperties(ICKCallbackFile pCallback, int nJobId, string bstrName, int nMask) =>
            Async(pCallback, nJobId, () =>
            {
                int type = 0, lowSize = 0, highSize = 0, attributes = 0, editMode = 0;
                int lowCreated = 0, highCreated = 0, biasCreated = 0, lowAccess = 0, highAccess = 0, biasAccess = 0;
                int lowModified = 0, highModified = 0, biasModified = 0;
                string name = string.Empty;
                files.GetProperties(bstrName, nMask, ref type, ref name, ref lowSize, ref highSize, ref attributes, ref lowCreated, ref highCreated,
                    ref biasCreated, ref lowAccess, ref highAccess, ref biasAccess, ref lowModified, ref highModified, ref biasModified, ref editMode);
                pCallback.OnGetProperties(nJobId, type, name, lowSize, highSize, attributes, lowCreated, highCreated, biasCreated, lowAccess,
                    highAccess, biasAccess, lowModified, highModified, biasModified, editMode);
            });

        public void Move(ICKCallbackFile pCallback, int nJobId, string bstrSource, string bstrDestination, int nFlags) =>
            Async(pCallback, nJobId, () =>
            {
                files.Move(bstrSource, bstrDestination, nFlags);
                pCallback.OnMove(nJobId);
            });

        public void NameList(ICKCallbackFile pCallback, int nJobId, string bstrPath, int nItemType, int nFlags) =>
            Async(pCallback, nJobId, () =>
            {
                object names = null, infos = null;
                files.NameList(bstrPath, nItemType, nFlags, ref names, ref infos);
                pCallback.OnNameList(nJobId, names, infos);
            });

        public void Restore(ICKCallbackFile pCallback, int nJobId, string bstrArchive) =>
            Async(pCallback, nJobId, () =>
            {
                files.Restore(bstrArchive);
                ((ICKCallbackFile2)pCallback).OnRestore(nJobId);
            });

        public void SetAttribute(ICKCallbackFile pCallback, int nJobId, string bstrFullName, int nAttributes, int nMask) =>
            Async(pCallback, nJobId, () =>
            {
                files.SetAttribute(bstrFullName, nAttributes, nMask);
                pCallback.OnSetAttribute(nJobId);
            });

        public void SynchronizeMirror(ICKCallbackFile pCallback, int nJobId) =>
            Async(pCallback, nJobId, () =>
            {
                files.SynchronizeMirror();
                ((ICKCallbackFile2)pCallback).OnSynchronizeMirror(nJobId);
            });
    }
}
