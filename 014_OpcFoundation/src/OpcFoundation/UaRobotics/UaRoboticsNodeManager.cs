using System;
using System.Reflection;

using NormeTra.UaBase;
using NormeTra.UaServer;

namespace OpcFoundation.UaRobotics
{
    /// <summary>
    /// Implements a node manager that loads the robotics information model.
    /// </summary>
    public class UaRoboticsNodeManager : BaseNodeManager
    {
        #region Constructor, Destruction
            /// <summary>
            /// Initializes the instance with the default context.
            /// </summary>
            /// <param name="server">Manager of the server</param>
            public UaRoboticsNodeManager(
                ServerManager server)
            :
                base(server, Array.Empty<string>())
            {
            }

            /// <summary>
            /// Frees any unmanaged resources.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
            }
        #endregion
        
        #region Startup and Shutdown
            /// <summary>
            /// Registers the robotics namespace before importing the nodeset, so
            /// DefaultNamespaceIndex already holds the robotics index when the import runs.
            /// </summary>
            public override void Startup()
            {
                // Any exception from registration or import is only written to the console.
                // Startup still returns normally, so the server keeps running, possibly without
                // the robotics model.
                try
                {
                    Console.WriteLine("Starting UaRoboticsNodeManager.");

                    // register the namespace.
                    DefaultNamespaceIndex = AddNamespaceUri("http://opcfoundation.org/UA/Robotics/");

                    Console.WriteLine("Loading the UaRobotics Model.");

                    // imports the contents of the UANodeSet.xml file.
                    this.ImportUaNodeset(Assembly.GetExecutingAssembly(), "Opc.Ua.Robotics.NodeSet2.xml");
                } 
                catch(Exception e)
                {
                    Console.WriteLine("Failed to start UaRoboticsNodeManager " + e.Message);
                }
            }

            /// <summary>
            /// Stops the node manager.
            /// </summary>
            public override void Shutdown()
            {
                // There is nothing to release here, so stopping only logs.
                try
                {
                    Console.WriteLine("Stopping UaRoboticsNodeManager.");
                } 
                catch(Exception e)
                {
                    Console.WriteLine("Failed to stop UaRoboticsNodeManager " + e.Message);
                }
            }
            #endregion
    }
}
