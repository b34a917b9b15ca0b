// Stand-in for the OPC UA SDK (NormeTra.UaBase): Diagnostics (the details a StatusCode carries) and DiagnosticInfo (their wire form).
using System;
using System.Collections.Generic;
using System.Text;

namespace NormeTra.UaBase
{
    public class Diagnostics
    {
        public Diagnostics()
        {
        }

        public Diagnostics(string symbolicId, string namespaceUri, LocalizedText localizedText, string additionalInfo, StatusCode innerStatus)
        {
            SymbolicId = symbolicId;
            NamespaceUri = namespaceUri;
            LocalizedText = localizedText;
            AdditionalInfo = additionalInfo;
            InnerStatus = innerStatus;
        }

        public Diagnostics(int index, IList<DiagnosticInfo> diagnosticInfos, IList<string> strings)
            : this(diagnosticInfos != null && index >= 0 && index < diagnosticInfos.Count ? diagnosticInfos[index] : null, strings)
        {
        }

        public Diagnostics(DiagnosticInfo diagnosticInfo, IList<string> strings)
        {
            if (diagnosticInfo == null)
            {
                return;
            }
            SymbolicId = Lookup(strings, diagnosticInfo.SymbolicId);
            NamespaceUri = Lookup(strings, diagnosticInfo.NamespaceUri);
            string text = Lookup(strings, diagnosticInfo.LocalizedText);
            if (text != null)
            {
                LocalizedText = new LocalizedText(Lookup(strings, diagnosticInfo.Locale), text);
            }
            AdditionalInfo = diagnosticInfo.AdditionalInfo;
            InnerStatus = diagnosticInfo.InnerDiagnosticInfo != null
                ? new StatusCode(diagnosticInfo.InnerStatusCode.Code, new Diagnostics(diagnosticInfo.InnerDiagnosticInfo, strings))
                : diagnosticInfo.InnerStatusCode;
        }

        private static string Lookup(IList<string> strings, int index)
        {
            if (strings == null || index < 0 || index >= strings.Count)
            {
                return null;
            }
            return strings[index];
        }

        public string SymbolicId { get; set; }

        public string NamespaceUri { get; set; }

        public LocalizedText LocalizedText { get; set; }

        public string AdditionalInfo { get; set; }

        public StatusCode InnerStatus { get; set; }

        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder();
            if (!string.IsNullOrEmpty(SymbolicId))
            {
                buffer.Append(SymbolicId);
            }
            if (!LocalizedText.IsNullOrEmpty(LocalizedText))
            {
                if (buffer.Length > 0)
                {
                    buffer.Append(": ");
                }
                buffer.Append(LocalizedText.Text);
            }
            return buffer.ToString();
        }
    }

    public class DiagnosticInfo : ICloneable
    {
        public DiagnosticInfo()
        {
            SymbolicId = -1;
            NamespaceUri = -1;
            Locale = -1;
            LocalizedText = -1;
        }

        /// Fills the fields that the mask asks for (service or operation level) from the status diagnostics; the strings go into the table.
        public DiagnosticInfo(StatusCode statusCode, DiagnosticsMasks diagnosticsMask, bool serviceLevel, StringTable stringTable) : this()
        {
            int mask = (int)diagnosticsMask;
            if (!serviceLevel)
            {
                mask >>= 5;
            }
            Diagnostics diagnostics = statusCode.Diagnostics;
            if ((mask & (int)DiagnosticsMasks.ServiceSymbolicId) != 0)
            {
                string symbolicId = diagnostics != null && !string.IsNullOrEmpty(diagnostics.SymbolicId) ? diagnostics.SymbolicId : statusCode.GetCodeName();
                SymbolicId = stringTable.GetIndexOrAppend(symbolicId);
                if (diagnostics != null && !string.IsNullOrEmpty(diagnostics.NamespaceUri))
                {
                    NamespaceUri = stringTable.GetIndexOrAppend(diagnostics.NamespaceUri);
                }
            }
            if (diagnostics == null)
            {
                return;
            }
            if ((mask & (int)DiagnosticsMasks.ServiceLocalizedText) != 0 && !NormeTra.UaBase.LocalizedText.IsNullOrEmpty(diagnostics.LocalizedText))
            {
                LocalizedText = stringTable.GetIndexOrAppend(diagnostics.LocalizedText.Text);
                if (!string.IsNullOrEmpty(diagnostics.LocalizedText.Locale))
                {
                    Locale = stringTable.GetIndexOrAppend(diagnostics.LocalizedText.Locale);
                }
            }
            if ((mask & (int)DiagnosticsMasks.ServiceAdditionalInfo) != 0)
            {
                AdditionalInfo = diagnostics.AdditionalInfo;
            }
            if ((mask & (int)DiagnosticsMasks.ServiceInnerStatusCode) != 0)
            {
                InnerStatusCode = diagnostics.InnerStatus;
            }
            if ((mask & (int)DiagnosticsMasks.ServiceInnerDiagnostics) != 0 && diagnostics.InnerStatus.Diagnostics != null)
            {
                InnerDiagnosticInfo = new DiagnosticInfo(diagnostics.InnerStatus, diagnosticsMask, serviceLevel, stringTable);
            }
        }

        public int SymbolicId { get; set; }

        public int NamespaceUri { get; set; }

        public int Locale { get; set; }

        public int LocalizedText { get; set; }

        public string AdditionalInfo { get; set; }

        public StatusCode InnerStatusCode { get; set; }

        public DiagnosticInfo InnerDiagnosticInfo { get; set; }

        public object Clone()
        {
            DiagnosticInfo clone = (DiagnosticInfo)MemberwiseClone();
            if (InnerDiagnosticInfo != null)
            {
                clone.InnerDiagnosticInfo = (DiagnosticInfo)InnerDiagnosticInfo.Clone();
            }
            return clone;
        }
    }
}
