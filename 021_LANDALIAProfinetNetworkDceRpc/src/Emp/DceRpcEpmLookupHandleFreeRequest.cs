/*
 * Builds an endpoint-mapper lookup-handle-free request whose 20-byte context handle is stored at
 * offset 80 of the packet buffer. The constructor passes a fragment length of 20, which matches
 * the handle, and stores the handle through the Handle setter.
 */
using System;

namespace LANDALIA.Profinet.Network.DceRpc.Emp
{
    public class DceRpcEpmLookupHandleFreeRequest : DceRpcEpmDatagram
    {
        #region Konstruktoren

        public DceRpcEpmLookupHandleFreeRequest(Byte[] handle, Guid activity)
            : base(20, DceRpcPacketType.Request, DceRpcEpmOperations.LookUpHandleFree, activity)
        {
            this.Handle = handle;
        }

        #endregion Konstruktoren

        #region Eigenschaften

        public Byte[] Handle
        {
            get => this.ReadByteArray(80, 20);

            set
            {
                // A null value or any length other than 20 throws before anything is written, so
                // the buffer is never partly overwritten.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                if (value.Length != 20)
                {
                    throw new ArgumentException();
                }

                this.WriteByteArray(value, 80);
            }
        }

        #endregion Eigenschaften
    }
}
