namespace TorteRen.Framework.DataInfo
{
    /// <summary>Describes a folder node of a data source; its members are those of IDataInfo.</summary>
    public interface IFolderInfo : IDataInfo
    {
    }
}
