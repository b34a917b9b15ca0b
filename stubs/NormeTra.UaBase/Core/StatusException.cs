// Stand-in for the OPC UA SDK (NormeTra.UaBase): StatusException, the exception that carries an OPC UA StatusCode with its diagnostics.
using System;

namespace NormeTra.UaBase
{
    public class StatusException : Exception
    {
        private readonly StatusCode m_status;

        public StatusException(StatusCode status) : base(status.Message)
        {
            m_status = status;
        }

        public StatusException(StatusCode code, string message, params object[] args) : this(new StatusCode(code.Code, message, args))
        {
        }

        public StatusException(Exception innerException, StatusCode defaultCode) : this(innerException, defaultCode, null)
        {
        }

        public StatusException(Exception innerException, StatusCode defaultCode, string message, params object[] args)
            : this(new StatusCode(innerException, defaultCode.Code, message, args), innerException)
        {
        }

        private StatusException(StatusCode status, Exception innerException) : base(status.Message, innerException)
        {
            m_status = status;
        }

        public StatusCode StatusCode
        {
            get { return m_status; }
        }

        public string SymbolicId
        {
            get { return m_status.Diagnostics != null ? m_status.Diagnostics.SymbolicId : null; }
        }

        public string NamespaceUri
        {
            get { return m_status.Diagnostics != null ? m_status.Diagnostics.NamespaceUri : null; }
        }

        public LocalizedText LocalizedText
        {
            get { return m_status.Diagnostics != null ? m_status.Diagnostics.LocalizedText : null; }
        }

        public string AdditionalInfo
        {
            get { return m_status.Diagnostics != null ? m_status.Diagnostics.AdditionalInfo : null; }
        }

        public StatusCode InnerStatus
        {
            get { return m_status.Diagnostics != null ? m_status.Diagnostics.InnerStatus : new StatusCode(0u); }
        }

        public override string ToString()
        {
            return string.Concat("[", m_status.ToString(), "] ", base.ToString());
        }
    }
}
