/*
 * Starts a robotics component on top of the shared node manager base. It registers a fixed
 * namespace URI, imports the robotics nodeset embedded in this assembly and applies default access
 * settings to the motion device system node. It also registers the robotics encodeable types in
 * the global message context, then hands over to the base startup.
 */
namespace TorteRen.Framework.Components
{
  using System.Reflection;
  using JetBrains.Annotations;
  using NormeTra.UaBase;
  using NormeTra.UaServer;
  using TorteRen.Core.Time;
  using TorteRen.Framework.Components.UserAccess;

  /// <summary>
  /// The LANDALIA Robotics component
  /// </summary>
  [UsedImplicitly]
  public class TelbeliaRoboticsNodeManager : TelbeliaNodeManger
  {
    public TelbeliaRoboticsNodeManager
      (NormeTra.UaServer.ServerManager server,
        ITelbeliaUserAccessManager userAccessManager,
        ISamplingManager samplingManager,
        IClock clock,
        TelbeliaComponentConfig configuration) : base(server, userAccessManager,
      samplingManager, clock, configuration)
    {
    }

    /// <summary>
    /// Startups this instance.
    /// </summary>
    public override void Startup()
    {
      AddNamespaceUri("http://landalia.com/UA/Robotics/");
      // The resource is looked up in the assembly that contains this code.
      ImportUaNodeset(Assembly.GetExecutingAssembly(), "Landalia.Ua.Robotics.NodeSet2.xml");
      // Turning the object id into a NodeId goes through the server's namespace table, which
      // relies on the URI added above.
      SetNodePermissions(Landalia.UaLandaliaRobotics.ObjectIds.DeviceSet_MotionDeviceSystem.ToNodeId(Server.NamespaceUris),
        TelbeliaNodeAccessInfo.Default,
        true);
      Landalia.UaLandaliaRobotics.EncodeableTypes.RegisterEncodeableTypes(MessageContext.GlobalContext);
      // The base startup runs last, after this component's namespace, nodes and types are in
      // place.
      base.Startup();
    }
  }
}
