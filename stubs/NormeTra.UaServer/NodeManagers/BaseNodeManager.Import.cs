// Stand-in for the OPC UA server SDK (NormeTra.UaServer): importing UANodeSet XML files (embedded resources or files) into the address space.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    public partial class BaseNodeManager
    {
        /// Imports the nodeset embedded in the assembly; the resource name may be given without its namespace prefix.
        public void ImportUaNodeset(Assembly assembly, string resourceName)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n == resourceName)
                ?? assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("." + resourceName, StringComparison.OrdinalIgnoreCase) || n.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase));

            if (name == null)
            {
                throw new StatusException(StatusCodes.BadNotFound, "The nodeset " + resourceName + " is not embedded in " + assembly.GetName().Name + ".");
            }

            using (Stream stream = assembly.GetManifestResourceStream(name))
            {
                ImportUaNodeset(stream);
            }
        }

        public void ImportUaNodeset(FileInfo file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            if (!file.Exists)
            {
                throw new StatusException(StatusCodes.BadNotFound, "The nodeset file " + file.FullName + " does not exist.");
            }

            using (Stream stream = file.OpenRead())
            {
                ImportUaNodeset(stream);
            }
        }

        private void ImportUaNodeset(Stream stream)
        {
            new UaNodeSetImporter(this).Import(stream);
            Server.CoreNodeManager?.UpdateNamespaceArray();
        }

        internal void SetInstanceDeclaration(NodeId nodeId, NodeId declarationId)
        {
            lock (m_variableConfigurations)
            {
                GetOwner(nodeId).m_instanceDeclarations[nodeId] = declarationId;
            }
        }
    }
}
