// Stand-in for the OPC UA client SDK (NormeTra.UaClient): the cache and model managers that a session creates for itself.
namespace NormeTra.UaClient
{
    public class CacheManager
    {
        public CacheManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }
    }

    public class ModelManager
    {
        public ModelManager(Session session)
        {
            Session = session;
        }

        public Session Session { get; private set; }
    }
}
