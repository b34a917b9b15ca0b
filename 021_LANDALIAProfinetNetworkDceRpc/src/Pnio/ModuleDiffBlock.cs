using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace LANDALIA.Profinet.Network.DceRpc.Pnio
{
    /// <summary>
    ///     The number of APIs distinguishes IOC from real modules gather information.
    /// </summary>
    public class ModuleDiffBlock : PnioBlock
    {
        private Api[] apis;

        public ModuleDiffBlock(byte[] data) : base(data)
        {
        }

        /// <summary>
        ///     Gets the APIs.
        /// </summary>
        public Api[] Apis
        {
            get
            {
                // The API list is decoded once and cached; later changes to Bytes are not
                // reflected.
                if (apis != null)
                    return apis;

                var pos = 6;

                //Number of APIs subsequently following 2 Integer V
                var numAPIs = Bytes.ReadUshort(ref pos);

                var list = new List<Api>();

                // An API entry needs at least six bytes (four-byte number, two-byte module count);
                // when fewer remain the loop stops quietly instead of throwing.
                for (var i = 0; i < numAPIs && Bytes.Length - pos >= 6; i++)
                {
                    list.Add(new Api(Bytes, ref pos));
                }

                apis = list.ToArray();

                return apis;
            }
        }

        public class Api
        {
            /// <summary>
            /// Advances pos past the API number, module count and every module read, so the caller
            /// continues at the next API.
            /// </summary>
            internal Api(byte[] data, ref int pos)
            {
                ApiNo = data.ReadUint(ref pos);
                var numModules = data.ReadUshort(ref pos);
                var modules = new List<Module>();
                // Ten bytes is the fixed module header: slot 2, ident 4, state 2, submodule count
                // 2.
                for (var i = 0; i < numModules && data.Length - pos >= 10; i++)
                {
                    modules.Add(new Module(data, ref pos));
                }
                Modules = modules.ToArray();
            }

            /// <summary>
            ///     Returns or sets the API number
            /// </summary>
            public uint ApiNo { get; set; }

            /// <summary>
            ///     Returns or sets the modules.
            /// </summary>
            public Module[] Modules { get; set; }
        }

        public class Module
        {
            public Module(byte[] data, ref int pos)
            {
                SlotNumber = data.ReadUshort(ref pos);
                ModuleIdentNumber = data.ReadUint(ref pos);
                ModuleState = (ModuleState) data.ReadUshort(ref pos);
                var numSubmodules = data.ReadUshort(ref pos);
                var submodules = new List<Submodule>();
                // Eight bytes is one submodule: subslot 2, ident 4, state 2.
                for (var i = 0; i < numSubmodules && data.Length - pos >= 8; i++)
                {
                    submodules.Add(new Submodule(data, ref pos));
                }
                Submodules = submodules.ToArray();
            }

            /// <summary>
            ///     Returns or sets the module ident number.
            /// </summary>
            public uint ModuleIdentNumber { get; set; }

            /// <summary>
            ///     Returns or sets the module state.
            /// </summary>
            public ModuleState ModuleState { get; set; }

            /// <summary>
            ///     Returns or sets the slot number.
            /// </summary>
            public ushort SlotNumber { get; set; }

            /// <summary>
            ///     Returns or sets the submodules.
            /// </summary>
            public Submodule[] Submodules { get; set; }
        }

        public class Submodule
        {
            internal Submodule(byte[] data, ref int pos)
            {
                SubslotNumber = data.ReadUshort(ref pos);
                SubmoduleIdentNumber = data.ReadUint(ref pos);
                SubmoduleState = new SubmoduleState(data.ReadByteArray(ref pos, 2));
            }

            /// <summary>
            ///     Returns or sets the submodule ident number.
            /// </summary>
            public uint SubmoduleIdentNumber { get; set; }

            /// <summary>
            ///     Returns or sets the submodule state.
            /// </summary>
            public SubmoduleState SubmoduleState { get; set; }

            /// <summary>
            ///     Returns or sets the subslot number.
            /// </summary>
            public ushort SubslotNumber { get; set; }
        }
    }
}
