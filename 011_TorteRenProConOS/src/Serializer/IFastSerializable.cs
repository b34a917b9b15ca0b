namespace TorteRen.ProConOS.Serializer
{
    /// <summary>
    /// A wire record that writes and reads its own bytes, field by field in declaration order.
    /// </summary>
    public interface IFastSerializable
    {
        byte[] ToBytes();

        void FromBytes(byte[] bytes);
    }
}
