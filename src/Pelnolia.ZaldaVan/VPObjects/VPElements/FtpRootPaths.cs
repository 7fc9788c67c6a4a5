using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  /// <summary>
  /// These remote directory names carry no leading or trailing slash; CONFIG and INI are relative
  /// paths with one slash inside, so callers add separators themselves when joining.
  /// </summary>
  [ComVisible(false)]
  public struct FtpRootPaths
  {
    /// <summary>
    /// remote directory on plc for the hexfile
    /// </summary>
    public const string TRANSFER = "TRANSFER";
    /// <summary>
    /// remote directory on plc for the webconfiguration files
    /// </summary>
    public const string WWWROOT = "wwwroot";
    /// <summary>
    /// remote directory on plc for the cpu presets. DIR-NAME has to be without a / at the end!
    /// </summary>
    public const string CONFIG = "BIN/CONFIG";
    /// <summary>
    /// remote directory on plc for the files for the plc start
    /// </summary>
    public const string INI = "BIN/INI";
  }
}
