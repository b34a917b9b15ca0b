/*
 * Turns KRL file paths and URIs into data addresses under this profile's own URI scheme. Paths
 * inside the configured mirror directory are rewritten to sit under a KRC:\ root. The string
 * overload checks the mirror prefix and hands any other path to the base profile unchanged. The
 * Uri overload accepts relative URIs, URIs already in this scheme, and krc URIs. KrcMirrorPath
 * must be set before mirror paths are recognized.
 */
using System;
using System.Globalization;
using TorteRen.Core.Configuration;
using TorteRen.Core.Configuration.PathMapping;
using TorteRen.Framework.DataSource;
using TorteRen.Framework.DataSource.File;

namespace TorteRen.Framework.Components.KSS
{
  /// <summary>
  /// Data source profile for KRL files.
  /// </summary>
  public class KrlFileSourceProfile : FileSourceProfile
  {
    #region CTor

    public KrlFileSourceProfile() : base(new Uri("krlFile://"), "KrlFile")
    {
      Application = AppDependency.Kss;
      OperatingSystem = OsDependency.None;
    }
    #endregion

    #region Static

    public static readonly KrlFileSourceProfile Instance = new KrlFileSourceProfile();
    #endregion

    #region Overrides

    public override DataAddress CreateAddress(string path)
    {
      // '#' is escaped as %23 so the Uri constructor does not read it as a fragment; the escaped
      // form is used only for mirror paths.
      var krcMirrorPath = path.Replace("#", "%23");
      if (!IsAbsoluteKrcPath(krcMirrorPath))
      {
        return base.CreateAddress(path);
      }

      return new DataAddress(new Uri(Uri.Scheme + ':' + AbsoluteKrcPathToKrc(krcMirrorPath)));
    }

    public override DataAddress CreateAddress(Uri uri)
    {
      if (uri == null)
      {
        throw new ArgumentNullException(nameof(uri));
      }

      if (!uri.IsAbsoluteUri)
      {
        // Leading backslashes are trimmed so "\R1\a.src" becomes "KRC:\R1\a.src", not a doubled
        // separator.
        return new DataAddress(new Uri(Uri.Scheme + ':' + Root + uri.OriginalString.TrimStart('\\')));
      }

      if (Uri.Scheme == uri.Scheme)
      {
        return new DataAddress(uri);
      }

      if ("krc" == uri.Scheme)
      {
        return new DataAddress(new Uri(Uri.Scheme + ':' + Root + uri.LocalPath.TrimStart('\\')));
      }

      throw new ArgumentException(
                                  $"Only uris with the scheme '{Uri.Scheme}' are allowed to create a valid address for this profile {this}!",
                                  nameof(uri));
    }
    #endregion

    #region Properties

    public string KrcMirrorPath
    {
      get
      {
        return krcMirrorPath;
      }
      set
      {
        // The path can be set once; a second assignment throws, even with the same value.
        if (krcMirrorPath != null)
        {
          throw new ArgumentException("The mirror path is already initialized!");
        }

        krcMirrorPath = value;
      }
    }

    private string Root => "KRC:\\";
    #endregion

    #region Fields

    private string krcMirrorPath;
    #endregion

    #region Implementation

    private string AbsoluteKrcPathToKrc(string pathName)
    {
      if (!IsAbsoluteKrcPath(pathName))
      {
        return pathName;
      }

      var length = KrcMirrorPath.Length;
      // A path no longer than the mirror path maps to the bare root.
      if (pathName.Length <= length)
      {
        return Root;
      }

      // The +1 skips the separator, so mirror "C:\M" and path "C:\M\R1\a.src" give
      // "KRC:\R1\a.src".
      return Root + pathName.Substring(length + 1);
    }

    private bool IsAbsoluteKrcPath(string pathName)
    {
      var krcMirrorDirectory = KrcMirrorPath;
      if (string.IsNullOrEmpty(KrcMirrorPath))
      {
        return false;
      }

      // Compares only the first mirror-length characters, ignoring case.
      return string.Compare(pathName, 0, krcMirrorDirectory, 0, krcMirrorDirectory.Length, true,
                            CultureInfo.InvariantCulture) == 0;
    }
    #endregion
  }
}
