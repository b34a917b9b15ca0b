using TorteRen.Framework.DataInfo.Object;

namespace TorteRen.Framework.DataInfo
{
    /// <summary>
    /// Describes an object node; its metadata is held in Component.
    /// </summary>
    public interface IObjectDataInfo : IDataInfo
    {
        #region Public Properties

        /// <summary>
        ///     Meta data of the Object
        /// </summary>
        /// <value>The component.</value>
        ComponentInfo Component { get; }

        #endregion
    }
}
