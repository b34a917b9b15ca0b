/*
 * Sets up an OPC UA node manager whose namespace, model file and type registration all come from
 * the option dictionary of one component configuration. Startup wraps that configuration in the
 * nested Parameter reader, picks a display name for logging and registers the namespace URI. It
 * then optionally registers encodeable types, either the whole assembly or only a filtered set,
 * and imports the nodeset from an embedded resource or from a file. Failures after the display
 * name is chosen are logged and not rethrown.
 */
namespace TorteRen.Framework.Components
{
  using System;
  using System.IO;
  using System.Linq;
  using JetBrains.Annotations;
  using NormeTra.UaBase;
  using NormeTra.UaServer;
  using TorteRen.Core.Trace;
  using TorteRen.Framework.Implementation;

  /// <summary>
  /// The Code for the <see cref="ModelNodeManager"/> see Code Generation for further information.
  /// </summary>
  [UsedImplicitly]
  public class ModelNodeManager : BaseNodeManager
  {
    private readonly TelbeliaComponentConfig configuration;

    /// <summary>
    /// Created only in Startup, so it stays null until Startup has run.
    /// </summary>
    private Parameter parameter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ModelNodeManager"/> class.
    /// </summary>
    /// <param name="server">The server.</param>
    /// <param name="configuration">The global configuration of the <see cref="ModelNodeManager"/> as well the path to the model xml file.</param>
    public ModelNodeManager(NormeTra.UaServer.ServerManager server, TelbeliaComponentConfig configuration) :
      base(server)
    {
      this.configuration = configuration;
    }

    /// <summary>
    /// Startup the custom node manager.
    /// </summary>
    public override void Startup()
    {
      // This check and the Parameter construction sit outside the try block, so a missing
      // configuration makes Startup throw instead of just logging.
      if (configuration == null)
      {
        throw new InvalidOperationException("The node manager is not properly initialized ! The configuration is missed!");
      }

      parameter = new Parameter(configuration);

      // The name is used only in log messages. It falls back from the DisplayName option to the
      // DotNetNameSpace option, then to the namespace URI. For example, with no DisplayName and
      // DotNetNameSpace "Acme.Model", the name is "Acme.Model".
      string displayName = parameter.DisplayName;
      if (displayName == string.Empty)
      {
        displayName = parameter.DotNetNameSpace;
        if (displayName == string.Empty)
        {
          displayName = parameter.DefaultNamespaceUri;
        }
      }

      try
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"Starting {displayName}.");
        // The namespace URI is registered before the nodeset is imported, and the returned index
        // becomes the default namespace index.
        DefaultNamespaceIndex = AddNamespaceUri(parameter.DefaultNamespaceUri);
        if (parameter.RegisterEncodeableTypes)
        {
          // An empty DotNetNameSpace registers every encodeable type in this assembly. Otherwise
          // only the types that Register selects are added.
          if (string.IsNullOrEmpty(parameter.DotNetNameSpace))
          {
            this.Server.MessageContext.Factory.AddEncodeableTypes(this.GetType().Assembly);
          }
          else
          {
            Register(this.GetType().Assembly, parameter.DotNetNameSpace);
          }
        }

        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info($"Loading the \"{displayName}\" model.");

        // Embedded is true only when the "Embedded" option parses as true. NodeSetFileName is then
        // a resource name in this assembly rather than a file path.
        if (parameter.Embedded)
        {
          this.ImportUaNodeset(this.GetType().Assembly, parameter.NodeSetFileName);
        }
        else
        {
          this.ImportUaNodeset(new FileInfo(parameter.NodeSetFileName));
        }
      }
      catch (Exception exception)
      {
        // Any exception thrown while registering or importing is logged, and Startup then returns
        // normally.
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(exception, $"Failed to start \"{displayName}\"!");
      }
    }

    private void Register(System.Reflection.Assembly ingredientsAssembly, string dotNetNamespace)
    {
      // Keeps concrete, non-generic IEncodeable types whose namespace ends with the given text.
      // Because EndsWith matches a plain suffix, "Model.Types" selects both "Acme.Model.Types" and
      // "Acme.OtherModel.Types".
      var subtypesFound = ingredientsAssembly.GetTypes()
        .Where(type => !type.IsAbstract)
        .Where(type => !type.IsGenericType)
        .Where(type => typeof(IEncodeable).IsAssignableFrom(type))
        .Where(type => type.Namespace != null && type.Namespace.EndsWith(dotNetNamespace));
      foreach (var subtype in subtypesFound)
      {
        LandaliaLoggerTemplate<TraceModule.ModuleInfo>.ProgramFlow($"AddEncodeableType {subtype.FullName}.");
        Server.MessageContext.Factory.AddEncodeableType(subtype);
      }
    }

    /// <summary>
    /// Reads typed values from the configuration's Options dictionary. A missing string option
    /// yields an empty string.
    /// </summary>
    private class Parameter
    {
      private readonly TelbeliaComponentConfig configuration;

      private bool? embedded;

      private bool? registerEncodeableTypes;

      public Parameter(TelbeliaComponentConfig configuration)
      {
        this.configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
      }

      public string DefaultNamespaceUri => configuration.NamespaceUri.AbsoluteUri;

      public string DisplayName =>
        configuration.Options.TryGetValue("DisplayName", out var displayName) ? displayName : string.Empty;

      public string DotNetNameSpace => configuration.Options.TryGetValue("DotNetNameSpace", out var dotNetNameSpace)
        ? dotNetNameSpace
        : string.Empty;

      /// <summary>
      /// The parsed flag is cached on first read. A missing option, an unparsable value or "false"
      /// all give false; "True" gives true, since bool.TryParse ignores case.
      /// </summary>
      public bool Embedded =>
        embedded ?? (embedded = configuration.Options.TryGetValue("Embedded", out var value) &&
                                bool.TryParse(value, out bool result) && result).GetValueOrDefault();

      public string NodeSetFileName =>
        configuration.Options.TryGetValue("NodeSetFileName", out var value) ? value : string.Empty;

      public bool RegisterEncodeableTypes =>
        registerEncodeableTypes ?? (registerEncodeableTypes =
          configuration.Options.TryGetValue("RegisterEncodeableTypes", out var value) &&
          bool.TryParse(value, out bool result) && result).GetValueOrDefault();
    }
  }
}
