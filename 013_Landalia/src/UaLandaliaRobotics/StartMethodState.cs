using System.CodeDom.Compiler;
using System.Collections.Generic;
using Opc.Ua;


namespace Landalia.UaLandaliaRobotics
{
    #region StartMethodState Class
    #if (!OPCUA_EXCLUDE_StartMethodState)
    /// <remarks />
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public class StartMethodState : MethodState
    {
        #region Constructors
        /// <remarks />
        public StartMethodState(NodeState parent) : base(parent)
        {
        }

        /// <remarks />
        public static new NodeState Construct(NodeState parent)
        {
            return new StartMethodState(parent);
        }

        #if (!OPCUA_EXCLUDE_InitializationStrings)
        /// <remarks />
        protected override void Initialize(ISystemContext context)
        {
            Initialize(context, InitializationString);
            InitializeOptionalChildren(context);
        }

        /// <remarks />
        protected override void InitializeOptionalChildren(ISystemContext context)
        {
            base.InitializeOptionalChildren(context);
        }

        private const string InitializationString = "BAAAABwAAABodHRwOi8va3VrYS5jb20vVUEvUm9ib3RpY3MvHgAAAGh0dHA6Ly9rdWthLmNvbS9VQS9NYW5hZ2VtZW50LyUAAABodHRwOi8vb3BjZm91bmRhdGlvbi5vcmcvVUEvUm9ib3RpY3MvHwAAAGh0dHA6Ly9vcGNmb3VuZGF0aW9uLm9yZy9VQS9ESS//////JGGCCgQAAAABAAkAAABTdGFydFR5cGUBAYI+AwAAAABoAAAAVGhpcyBtZXRob2Qgc3RhcnRzIHRoZSBnaXZlbiB0cmFjZSBkZWZpbml0aW9uLiBJdCBzZXRzIHRoZSBjdXJyZW50IHN0YXRlIG9mIHRoZSBzdGF0ZSBtYWNoaW5lIHRvICJXYWl0Ii4ALwEBgj6CPgAAAQH/////AQAAABdgqQoCAAAAAAAOAAAASW5wdXRBcmd1bWVudHMBAYM+AC4ARIM+AACWAwAAAAEAKgEBZgAAAAQAAABOYW1lAAz/////AAAAAAMAAAAASwAAAE5hbWUgb2YgdGhlIGN1cnJlbnQgVHJhY2UuIFRoZSByZXN1bHQgZmlsZXMgd2lsbCBiZSBwcmVmaXhlZCB3aXRoIHRoZSBuYW1lLgEAKgEBUQAAABUAAABDb25maWd1cmF0aW9uRmlsZU5hbWUADP////8AAAAAAwAAAAAlAAAATmFtZSBvZiB0aGUgdHJhY2UgY29uZmlndXJhdGlvbiBmaWxlLgEAKgEBTgAAAA4AAABEcm9wRm9sZGVyTmFtZQAM/////wAAAAADAAAAACkAAABPcHRpb25hbCBzdWIgZm9sZGVyIGZvciB0aGUgcmVzdWx0IGZpbGVzLgEAKAEBAAAAAQAAAAAAAAABAf////8AAAAA";
        #endif
        #endregion

        #region Method Invocation Overrides

        /// <summary>
        /// Invokes the method, returns the result and output argument.
        /// </summary>
        protected override ServiceResult Call(
            ISystemContext _context,
            NodeId _objectId,
            IList<object> _inputArguments,
            IList<object> _outputArguments)
        {
            // without a custom delegate the default implementation handles the call.
            if (OnCall == null)
            {
                return base.Call(_context, _objectId, _inputArguments, _outputArguments);
            }

            ServiceResult result = null;

            string name = (string)_inputArguments[0];
            string configurationFileName = (string)_inputArguments[1];
            string dropFolderName = (string)_inputArguments[2];

            if (OnCall != null)
            {
                result = OnCall(_context, this, _objectId, name, configurationFileName, dropFolderName);
            }

            return result;
        }

        /// <remarks />
        public StartMethodStateMethodCallHandler OnCall;
        #endregion
    }

    /// <summary>
    /// Used to receive notifications when the method is called.
    /// </summary>
    /// <exclude />
    [GeneratedCode("Opc.Ua.ModelCompiler", "1.0.0.0")]
    public delegate ServiceResult StartMethodStateMethodCallHandler(
        ISystemContext context,
        MethodState method,
        NodeId objectId,
        string name,
        string ConfigurationFileName,
        string DropFolderName);
    #endif
    #endregion
}
