using System;
using System.IO;
using System.ServiceModel;

namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Implementation
{
    /// <summary>
    /// Base class for stream requests.
    /// </summary>
    [MessageContract]
    public abstract class StreamRequestBase : IDisposable
    {
        /// <summary>
        /// Variable to store the stream of the temp file.
        /// </summary>
        protected internal Stream ByteStream;

        /// <summary>
        /// Variable to store file information.
        /// </summary>
        private readonly FileInfo tempFileInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamRequestBase"/> class.
        /// </summary>
        protected StreamRequestBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamRequestBase"/> class.
        /// </summary>
        /// <param name="tempFileInfo">Temp file info.</param>
        protected StreamRequestBase(FileInfo tempFileInfo)
        {
            // The instance takes ownership of this file, and Dispose deletes it.
            this.tempFileInfo = tempFileInfo ?? throw new ArgumentNullException(nameof(tempFileInfo));

            // If the file is missing, ByteStream stays null and the request carries no stream.
            if (this.tempFileInfo.Exists)
            {
                this.ByteStream = this.tempFileInfo.OpenRead();
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="StreamRequestBase"/> class.
        /// Allows an <see cref="object"/> to try to free resources and perform other cleanup operations before it is reclaimed by garbage collection.
        /// </summary>
        ~StreamRequestBase()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // Everything is already released, so the finalizer run is skipped.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the stream and deletes the temp file when managed resources are released.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to
        /// release only unmanaged resources.
        /// </param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.ByteStream != null)
                {
                    this.ByteStream.Dispose();
                    // Clearing the field makes a second Dispose call skip the stream.
                    this.ByteStream = null;
                }

                // Runs after the stream is closed, because the open read handle would keep the
                // file from being deleted. The null check covers the parameterless constructor,
                // which sets no file.
                this.tempFileInfo?.Delete();
            }
        }
    }
}
