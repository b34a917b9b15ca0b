/*
 * Resolves placeholders in a writer group's broker queue name once, on the first value read, and
 * then serves values through the base model.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;

#nullable disable

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    internal class LandaliaBrokerWriterGroupTransportModel : BrokerWriterGroupTransportModel
    {
        private bool isInitialized;

        public LandaliaBrokerWriterGroupTransportModel(IFrameworkNodeManager nodeManager)
        {
            this.NodeManager = nodeManager;
            this.isInitialized = false;
        }

        private IFrameworkNodeManager NodeManager { get; }

        public override DataValue GetValue(IMapperContext context, ModelMapping mapping)
        {
            // Resolution runs only on the first read, so a QueueName assigned after that is
            // returned without its placeholders being resolved.
            if (!this.isInitialized)
            {
                this.QueueName = PubSubConfigProvider.ResolvePlaceHolders(this.NodeManager, this.QueueName);
                this.isInitialized = true;
            }

            return base.GetValue(context, mapping);
        }
    }
}
