/*
 * Lifecycle members for a provider that builds node structure: Startup receives the manager,
 * CreateAsync builds the structure, BeforeReconfig and AfterReconfig bracket reconfiguration, and
 * Shutdown ends it.
 */
using System;
using System.Threading.Tasks;

namespace TorteRen.Framework
{
    public interface IStructureProvider
    {
        String DisplayName { get; }

        void AfterReconfig();

        void BeforeReconfig();

        Task CreateAsync();

        void Shutdown();

        void Startup(IStructureProviderManager nodeManager);
    }
}
