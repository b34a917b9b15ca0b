using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using LANDALIA.Fieldbus.Core.Base;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public class PnioBroker : IPnioBroker
    {
        /// <summary>
        /// Maps each block type to the record index requested for it; ReadAsync and
        /// ReadMultipleAsync throw KeyNotFoundException for a type not listed here.
        /// </summary>
        public static readonly Dictionary<Type, PnioObjectIndex> SupportedAcyclicReadIndices =
            new Dictionary<Type, PnioObjectIndex>
            {
                {typeof(IdentificationAndMaintenance0), PnioObjectIndex.IM0},
                {typeof(IdentificationAndMaintenance1), PnioObjectIndex.IM1},
                {typeof(IdentificationAndMaintenance2), PnioObjectIndex.IM2},
                {typeof(IdentificationAndMaintenance3), PnioObjectIndex.IM3},
                {typeof(IdentificationAndMaintenance4), PnioObjectIndex.IM4},
                {typeof(IdentificationAndMaintenance5), PnioObjectIndex.IM5},
                {typeof(RealIdentificationData), PnioObjectIndex.ApiRealIdentification},
                {typeof(MultipleBlock), PnioObjectIndex.SubslotRecordInputDataObjectElement},
                {typeof(LogDataBlock), PnioObjectIndex.LogData},
                {typeof(ARData), PnioObjectIndex.ARData},
                {typeof(ModuleDiffBlock), PnioObjectIndex.ArModuleDiffBlockForOneAR},
                {typeof(DiagnosisData), PnioObjectIndex.DiagnosisMaintenanceQualifiedAndStatusForOneDevice},
                {typeof(PortFoData), PnioObjectIndex.SubslotPDPortFODataReal}
            };

        private readonly DceRpcRequestBroker requestBroker;

        public PnioBroker(IPAddress ipAddress, DeviceRole deviceRole)
        {
            requestBroker = new DceRpcRequestBroker(ipAddress, deviceRole);
        }

        /// <summary>
        ///     Reads from implicit the first object of type <see cref="T" />."
        /// </summary>
        /// <typeparam name="T">The type of objects to read.</typeparam>
        /// <returns>The first object of type <see cref="T" />.</returns>
        public async Task<T> ReadAsync<T>() where T : PnioBlock
        {
            // Returns null when the request fails, since ReadMultipleAsync then yields null.
            return (await ReadMultipleAsync<T>())?.FirstOrDefault();
        }

        /// <summary>
        ///     Reads implicitly the first object of type <see cref="T" />.
        /// </summary>
        /// <typeparam name="T">The type of objects to read.</typeparam>
        /// <param name="applicationRelationUuid">
        ///     The application relation uuid to indecate the AR that the datagram should
        ///     belong to.
        /// </param>
        /// <returns>The first object of type <see cref="T" />.</returns>
        public async Task<T> ReadAsync<T>(Guid applicationRelationUuid) where T : PnioBlock
        {
            // Always reads slot 0, subslot 1.
            var datagram = await ReadImplicitlyAsync(
                SupportedAcyclicReadIndices[typeof(T)],
                /*slot*/0,
                /*subslot*/1,
                applicationRelationUuid);

            return datagram != null ? datagram.Blocks.OfType<T>().FirstOrDefault() : default;
        }

        /// <summary>
        ///     Reads implicit all objects of type <see cref="T" />.
        /// </summary>
        /// <typeparam name="T">The type of objects to read.</typeparam>
        /// <returns>All objects of type <see cref="T" />.</returns>
        public async Task<IEnumerable<T>> ReadMultipleAsync<T>() where T : PnioBlock
        {
            var datagram = await ReadImplicitlyAsync(
                SupportedAcyclicReadIndices[typeof(T)],
                /*slot*/0,
                /*subslot*/1,
                Guid.Empty);

            // Null when the request failed; otherwise possibly empty if no block of type T came
            // back.
            return datagram?.Blocks.OfType<T>();
        }

        /// <summary>
        ///     Reads the record with the given index implicitly. Returns null if the request fails.
        /// </summary>
        /// <param name="index">The index of the data to read.</param>
        /// <param name="slotNumber">The slot number to indecate the module's location.</param>
        /// <param name="subslotNumber">The subslot number to indecate the submodule's location.</param>
        /// <param name="targetUuid">
        ///     The the application relation uuid to indecate the AR that the datagram should belong to. If
        ///     the PNIO device is an IO-controller type or multicast controller type, then specify <see cref="Guid.Empty" />, because this
        ///     datagram will applied to it's own AR.
        /// </param>
        public async Task<PnioDatagram> ReadImplicitlyAsync(PnioObjectIndex index, ushort slotNumber,
            ushort subslotNumber, Guid targetUuid)
        {
            PnioDatagram result = null;
            
            var requestRecord = new ReadHeader(index, slotNumber, subslotNumber, targetUuid);
            
            try
            {
                result = await requestBroker.SendRequestAsync(PnioOperations.ReadImplicit, requestRecord);
            }
            
            catch (Exception)
            {
                // Any failure is swallowed and null returned, but only after a one-second delay,
                // so repeated failing calls are throttled.
                await Task.Delay(1000); //let the thread which carry out the DCE/RPC Datagram wait for 1000 ms
            }
            
            return result;
        }
    }
}
