/*
 * Asynchronous reads of PnioBlock subtypes, chosen by the type argument and optionally tied to an
 * application relation GUID. A read returns either a single block or a sequence.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    public interface IPnioBroker
    {
        Task<T> ReadAsync<T>() where T : PnioBlock;
        Task<T> ReadAsync<T>(System.Guid applicationRelationUuid) where T : PnioBlock;
        Task<IEnumerable<T>> ReadMultipleAsync<T>() where T : PnioBlock;
    }
}
