namespace NormeTra.UaBase
{
    /// <summary>
    /// An object used to pass encrypted data.
    /// </summary>
    public class EncryptedData
    {
        /// <summary>
        /// Gets or sets the name of the encryption algorithm used.
        /// </summary>
        public string Algorithm
        {
            get { return m_algorithm; }
            set { m_algorithm = value;  }
        }

        /// <summary>
        /// Gets or sets the encrypted data.
        /// </summary>
        public byte[] Data
        {
            // The array reference is stored and returned as is, so later changes by a caller show
            // up in this object.
            get { return m_data; }
            set { m_data = value;  }
        }

        private string m_algorithm;
        private byte[] m_data;
    }
}
