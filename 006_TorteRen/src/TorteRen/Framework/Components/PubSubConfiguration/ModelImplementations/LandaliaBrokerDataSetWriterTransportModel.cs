/*
 * Makes the broker DataSetWriter transport model resolve placeholders in its queue name through
 * PubSubConfigProvider before it returns its first value.
 */
using NormeTra.UaBase;
using NormeTra.UaServer;

namespace TorteRen.Framework.Components.PubSubConfiguration.ModelImplementations
{
    /// <summary>
    /// Broker DataSetWriter transport model.
    /// </summary>
    internal class LandaliaBrokerDataSetWriterTransportModel : BrokerDataSetWriterTransportModel
    { 
        private bool isInitialized;

        public LandaliaBrokerDataSetWriterTransportModel(IFrameworkNodeManager nodeManager)
        {
            NodeManager = nodeManager;
            this.isInitialized = false;
        }

        public IFrameworkNodeManager NodeManager { get; }

        public override DataValue GetValue(
            IMapperContext context,
            ModelMapping mapping)
        {
            // Resolution runs on the first GetValue call only; QueueName changes made after that
            // are not resolved here.
            if (!this.isInitialized)
            {
                QueueName = PubSubConfigProvider.ResolvePlaceHolders(NodeManager, QueueName);
                this.isInitialized = true;                
            }

            return base.GetValue(context, mapping);
        }        
    }
}
