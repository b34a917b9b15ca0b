// Stand-in for the robot controller's COM server (PrimaryInterOp.Cross3Krc): the editor services SyncEdit and
// AsyncEdit. Open loads a file of the simulated controller (a module named without extension opens its .dat with
// open mode Data (8), else its .src or .sub) and gives a handle; lines are numbered from 1; Close with save writes
// the lines back. A file open for writing (mode Write 2 or Exclusive 4) cannot be opened a second time: the error
// carries the message module and key the opener named. Edit mode ReadOnly (3) or an open mode without Write
// refuses changes. Redeclare replaces the declaration of a variable in a data list or adds it before ENDDAT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrimaryInterOp.Cross3Krc
{
    internal static class ControllerEdit
    {
        private const int Write = 2, Exclusive = 4, Data = 8, Raw = 32, EditReadOnly = 3;
        private static readonly Dictionary<int, Document> Documents = new Dictionary<int, Document>();
        private static int lastHandle;

        public static int Open(string fullName, int openMode, int editMode, string dbModule, string dbErrorKey)
        {
            var local = ControllerFiles.Local(fullName);
            if (!File.Exists(local))
            {
                var parts = ControllerFiles.Items(local);
                local = parts.FirstOrDefault(p => ((openMode & Data) != 0) == p.EndsWith(".dat", StringComparison.OrdinalIgnoreCase))
                        ?? parts.FirstOrDefault(File.Exists) ?? throw ControllerFiles.NotFound(fullName);
            }

            var text = File.ReadAllText(local);
            var body = text.EndsWith("\n") ? text.Substring(0, text.Length - (text.EndsWith("\r\n") ? 2 : 1)) : text;
            var extension = Path.GetExtension(local).ToLowerInvariant();
            bool raw = (openMode & Raw) != 0;
            var document = new Document
            {
                Path = local,
                Writable = (openMode & Write) != 0 && editMode != EditReadOnly,
                Exclusive = (openMode & (Write | Exclusive)) != 0,
                NewLine = text.Contains("\r\n") ? "\r\n" : "\n",
                Lines = text.Length == 0 ? new List<string>() : Regex.Split(body, "\r?\n").ToList(),
                CodeType = extension == ".dat" ? (raw ? EKCodeType.ek_CodeType_RawData : EKCodeType.ek_CodeType_Data)
                    : extension == ".src" || extension == ".sub" ? (raw ? EKCodeType.ek_CodeType_RawSource : EKCodeType.ek_CodeType_Source)
                    : EKCodeType.ek_CodeType_Text
            };
            lock (Documents)
            {
                if (Documents.Values.Any(d => d.Path == local && (d.Exclusive || document.Exclusive)))
                {
                    throw new ControllerError(dbModule ?? "KrcFileLib", dbErrorKey ?? "FileIsOpened", 3, fullName);
                }

                Documents[++lastHandle] = document;
                return lastHandle;
            }
        }

        public static Document Get(int handle, bool change = false)
        {
            lock (Documents)
            {
                if (!Documents.TryGetValue(handle, out var document))
                {
                    throw new ControllerError("KrcFileLib", "HandleInvalid", 8, handle.ToString());
                }

                return !change || document.Writable ? document : throw ControllerFiles.ReadOnly(document.Path);
            }
        }

        public static void Close(int handle, bool save)
        {
            var document = Get(handle);
            if (save && document.Writable)
            {
                File.WriteAllText(document.Path, string.Join(document.NewLine, document.Lines) + document.NewLine);
            }

            lock (Documents)
            {
                Documents.Remove(handle);
            }
        }

        public static void CheckNotOpen(string local, string krcName)
        {
            lock (Documents)
            {
                if (Documents.Values.Any(d => d.Path == local))
                {
                    throw new ControllerError("KrcFileLib", "FileIsOpened", 3, krcName);
                }
            }
        }

        internal sealed class Document
        {
            public string Path;
            public bool Writable;
            public bool Exclusive;
            public string NewLine;
            public List<string> Lines;
            public EKCodeType CodeType;
            public int SelectedLine;

            /// <summary>The 0-based index of line number start; start may be one past the last line.</summary>
            public int Index(int start, int count = 0)
            {
                if (start < 1 || start > Lines.Count + 1 || count < 0 || start - 1 + count > Lines.Count)
                {
                    throw new ControllerError("KrcFileLib", "LineInvalid", 10, start.ToString(), count.ToString());
                }

                return start - 1;
            }

            public void Redeclare(string name, string type, string value)
            {
                var declaration = new Regex(@"^(\s*)(DECL\s+)?(GLOBAL\s+)?(DECL\s+)?\w+\s+" + Regex.Escape(name) + @"\s*=", RegexOptions.IgnoreCase);
                int index = Lines.FindIndex(l => declaration.IsMatch(l));
                if (index >= 0)
                {
                    var match = declaration.Match(Lines[index]);
                    Lines[index] = $"{match.Groups[1].Value}DECL {match.Groups[3].Value}{type} {name}={value}";
                    return;
                }

                int end = Lines.FindLastIndex(l => l.Trim().Equals("ENDDAT", StringComparison.OrdinalIgnoreCase));
                Lines.Insert(end < 0 ? Lines.Count : end, $"DECL {type} {name}={value}");
            }
        }
    }

    internal sealed class SyncEditService : KrcService, ICKSyncEdit2
    {
        private const int ReadWrite = 3;

        public SyncEditService(string client) : base(client)
        {
        }

        public void Close(int nHandle, bool bSave) => Sync(() => ControllerEdit.Close(nHandle, bSave));

        public void DeleteLines(int nHandle, int nStart, int nCount) => Sync(() =>
        {
            var document = ControllerEdit.Get(nHandle, true);
            document.Lines.RemoveRange(document.Index(nStart, nCount), nCount);
        });

        public object GetLines(int nHandle, int nStart, int nCount) => Sync(() =>
        {
            var document = ControllerEdit.Get(nHandle);
            int index = document.Index(nStart);
            return document.Lines.Skip(index).Take(Math.Min(nCount, document.Lines.Count - index)).ToArray();
        });

        public void GetProperties(int nHandle, ref int nLines, ref EKCodeType eCodeType)
        {
            var document = Sync(() => ControllerEdit.Get(nHandle));
            nLines = document.Lines.Count;
            eCodeType = document.CodeType;
        }

        public void InsertLines(int nHandle, int nStart, string[] varLines) => Sync(() =>
        {
            var document = ControllerEdit.Get(nHandle, true);
            document.Lines.InsertRange(document.Index(nStart), varLines);
        });

        public int Open(string bstrFullName, int nOpenMode, Enum eEditMode, string bstrDBModule, string bstrDBErrorKey) =>
            Sync(() => ControllerEdit.Open(bstrFullName, nOpenMode, Convert.ToInt32(eEditMode), bstrDBModule, bstrDBErrorKey));

        public void OpenCloseRedeclare(Enum eEditMode, string bstrFileName, string bstrVarName, string bstrVarType, string bstrVarValue) => Sync(() =>
        {
            int handle = ControllerEdit.Open(bstrFileName, ReadWrite | 8, Convert.ToInt32(eEditMode), null, null);
            try
            {
                ControllerEdit.Get(handle, true).Redeclare(bstrVarName, bstrVarType, bstrVarValue);
                ControllerEdit.Close(handle, true);
            }
            catch
            {
                ControllerEdit.Close(handle, false);
                throw;
            }
        });

        public void Redeclare(int nHandle, string bstrVarName, string bstrVarType, string bstrVarValue) =>
            Sync(() => ControllerEdit.Get(nHandle, true).Redeclare(bstrVarName, bstrVarType, bstrVarValue));

        public void ReplaceLines(int nHandle, int nStart, int nCount, string[] varLines) => Sync(() =>
        {
            var document = ControllerEdit.Get(nHandle, true);
            int index = document.Index(nStart, nCount);
            document.Lines.RemoveRange(index, nCount);
            document.Lines.InsertRange(index, varLines);
        });

        public void SelectLine(int nHandle, int nLine, string bstrOptions) => Sync(() =>
        {
            var document = ControllerEdit.Get(nHandle);
            document.SelectedLine = document.Index(nLine, 1) + 1;
        });
    }

    internal sealed class AsyncEditService : KrcService, ICKAsyncEdit2
    {
        private readonly SyncEditService edit;

        public AsyncEditService(string client) : base(client)
        {
            edit = new SyncEditService(client);
        }

        public void Close(ICKCallbackEdit pCallback, int nJobId, int nHandle, bool bSave) =>
            Async(pCallback, nJobId, () =>
            {
                edit.Close(nHandle, bSave);
                pCallback.OnClose(nJobId);
            });

        public void DeleteLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount) =>
            Async(pCallback, nJobId, () =>
            {
                edit.DeleteLines(nHandle, nStart, nCount);
                pCallback.OnDeleteLines(nJobId);
            });

        public void GetLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount) =>
            Async(pCallback, nJobId, () => pCallback.OnGetLines(nJobId, edit.GetLines(nHandle, nStart, nCount)));

        public void GetProperties(ICKCallbackEdit pCallback, int nJobId, int nHandle) =>
            Async(pCallback, nJobId, () =>
            {
                int lines = 0;
                EKCodeType codeType = 0;
                edit.GetProperties(nHandle, ref lines, ref codeType);
                pCallback.OnGetProperties(nJobId, lines, codeType);
            });

        public void InsertLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, string[] varLines) =>
            Async(pCallback, nJobId, () =>
            {
                edit.InsertLines(nHandle, nStart, varLines);
                pCallback.OnInsertLines(nJobId);
            });

        public void Open(ICKCallbackEdit pCallback, int nJobId, string bstrFullName, int nOpenMode, Enum eEditMode, string bstrDBModule,
            string bstrDBErrorKey) =>
            Async(pCallback, nJobId, () => pCallback.OnOpen(nJobId, edit.Open(bstrFullName, nOpenMode, eEditMode, bstrDBModule, bstrDBErrorKey)));

        public void OpenCloseRedeclare(ICKCallbackEdit pCallback, int nJobId, Enum eEditMode, string bstrFileName, string bstrVarName,
            string bstrVarType, string bstrVarValue) =>
            Async(pCallback, nJobId, () =>
            {
                edit.OpenCloseRedeclare(eEditMode, bstrFileName, bstrVarName, bstrVarType, bstrVarValue);
                pCallback.OnOpenCloseRedeclare(nJobId);
            });

        public void Redeclare(ICKCallbackEdit pCallback, int nJobId, int nHandle, string bstrVarName, string bstrVarType, string bstrVarValue) =>
            Async(pCallback, nJobId, () =>
            {
                edit.Redeclare(nHandle, bstrVarName, bstrVarType, bstrVarValue);
                pCallback.OnRedeclare(nJobId);
            });

        public void ReplaceLines(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nStart, int nCount, string[] varLines) =>
            Async(pCallback, nJobId, () =>
            {
                edit.ReplaceLines(nHandle, nStart, nCount, varLines);
                pCallback.OnReplaceLines(nJobId);
            });

        public void SelectLine(ICKCallbackEdit pCallback, int nJobId, int nHandle, int nLine, string bstrOptions) =>
            Async(pCallback, nJobId, () =>
            {
                edit.SelectLine(nHandle, nLine, bstrOptions);
                pCallback.OnSelectLine(nJobId);
            });
    }
}
