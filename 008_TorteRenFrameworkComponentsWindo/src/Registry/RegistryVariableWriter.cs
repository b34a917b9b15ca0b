/*
 * Writes variable values into the Windows registry: the address's normalized local path selects
 * the key and its fragment names the value. Both asynchronous entry points run the shared
 * WriteValue helper on a thread-pool task, so its StatusExceptions surface through the returned
 * task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using TorteRen.Framework.DataSource.Variable;
using TorteRen.Framework.DataSource;
using NormeTra.UaBase;
using Microsoft.Win32;

namespace TorteRen.Framework.Components.Windows.Registry
{
    [UsedImplicitly]
    public class RegistryVariableWriter : IVariableWriter<WinRegistrySourceProfile>
    {
        /// <inheritdoc cref="IVariableWriter{TProfile}.Profile"/>
        public WinRegistrySourceProfile Profile => WinRegistrySourceProfile.Instance;

        #region Implementation of IVariableWriter

        /// <inheritdoc />
        public Task WriteAsync(WriteParameter writeParameter)
        {
            return Task.Run(() => { WriteValue(writeParameter); });
        }

        /// <inheritdoc />
        public Task WriteAsync(IEnumerable<WriteParameter> writeParameters)
        {
            // Writes run one after another; an exception on one parameter ends the loop, so
            // earlier writes stay applied and later ones are skipped.
            return Task.Run(() =>
            {
                foreach (var writeParameter in writeParameters)
                {
                    WriteValue(writeParameter);
                }
            });
        }

        private void WriteValue(WriteParameter writeParameter)
        {
            var address = writeParameter.VariableInfo.Address;
            Profile.VerifyAddress(address);

            // Without a fragment there is no value name, so a key-only address is rejected.
            if (!address.HasFragment)
            {
                throw new StatusException(StatusCodes.BadNotWritable);
            }

            using var key = RegistryAccessor.GetKey(address.NormalizedLocalPath);

            // A key that could not be obtained is also reported as not writable.
            if (key is null)
            {
                throw new StatusException(StatusCodes.BadNotWritable);
            }

            try
            {
                // Without an explicit kind, SetValue chooses the registry value type from the
                // runtime type of the value.
                key.SetValue(address.Fragment, writeParameter.DataValue.Value);
            }
            catch (Exception e)
            {
                // Any failure from SetValue becomes BadInternalError, with the original exception
                // passed along.
                throw new StatusException(e, StatusCodes.BadInternalError);
            }
        }

        #endregion Implementation of IVariableWriter
    }
}
