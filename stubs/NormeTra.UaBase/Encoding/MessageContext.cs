// Stand-in for the OPC UA SDK (NormeTra.UaBase): the context (namespace and server tables, type factory) of encoders and decoders.
using NormeTra.UaSchema;

namespace NormeTra.UaBase
{
    public class MessageContext
    {
        private static readonly MessageContext s_globalContext = new MessageContext();
        private EncodeableFactory m_factory;

        public MessageContext()
        {
            NamespaceUris = new NamespaceTable();
            ServerUris = new StringTable();
        }

        public MessageContext(EndpointConfiguration configuration) : this()
        {
        }

        public static MessageContext GlobalContext
        {
            get { return s_globalContext; }
        }

        public NamespaceTable NamespaceUris { get; set; }

        public StringTable ServerUris { get; set; }

        public EncodeableFactory Factory
        {
            get { return m_factory ?? EncodeableFactory.GlobalFactory; }
            set { m_factory = value; }
        }
    }
}
