using System.IO.Abstractions;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// The controller file system: KRC:\ paths (and KS slash syntax) mapped onto the controller's mirror folder.
  /// </summary>
  public interface IKrcFileSystem : IFileSystem
  {
    string ExpandToAbsoluteKrcPath(string pathName, bool addExtension = false);
  }
}
