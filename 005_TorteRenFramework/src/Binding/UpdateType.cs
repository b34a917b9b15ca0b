namespace TorteRen.Framework.Binding
{
    /// <summary>
    /// Backed by uint so that Undefined can use uint.MaxValue and stay apart from the defined
    /// values 0 to 4.
    /// </summary>
    public enum UpdateType : uint
    {
        Undefined = uint.MaxValue,

        Internal = 0,

        InternalPolled = 1,

        ExternalPolled = 2,

        ExternalPush = 3,

        VendorDefined = 4,

        // Names the node managers test: polled by the sampling manager, pushed by the accessor, read once into the node.
        Polling = ExternalPolled,
        Event = ExternalPush,
        Static = Internal,
    }
}
