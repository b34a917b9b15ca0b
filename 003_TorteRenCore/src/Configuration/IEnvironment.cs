using System.IO.Abstractions;
using System;
using System.Net;

namespace TorteRen.Core.Configuration
{
    /// <summary>
    /// Contract for the controller environment: identity, versions, network addresses, folder and
    /// file resolution, and reads from controller data and configuration files.
    /// </summary>
    public interface IEnvironment
    {
        string CompanyName { get; }

        /// <summary>
        /// website for support contact
        /// </summary>
        string HotlineUrl { get; }

        bool IsMultiSubmitOptionSet { get; }

        /// <summary>
        /// IP of the KCP ?? (maybe)
        /// </summary>
        IPAddress KliInterfaceIp { get; }

        string KrcReleaseVersion { get; }

        string KssVersion { get; }

        /// <summary>
        /// A flags value that may combine several bits, so test it with masks or HasFlag rather
        /// than equality.
        /// </summary>
        KrcPlatformType PlatformType { get; }

        string RobotSerialNumber { get; }

        /// <summary>
        /// ShredMemoryServerIp for VxWorks
        /// </summary>
        IPAddress SharedMemoryVxWorksIp { get; }

        /// <summary>
        /// ShredMemoryServerIp for Windows, aka Safety-PC IP
        /// </summary>
        IPAddress SharedMemoryWindowsIp { get; }

        string SystemId { get; }

        /// <summary>
        /// Returns an IFileInfo for a file located beneath the specified path.
        /// </summary>
        IFileInfo GetFileInfo(string filePath);

        /// <summary>
        /// Returns an IFileInfo for a file located beneath the specified subfolder of a unified folder tree.
        /// </summary>
        IFileInfo GetFileInfo(PathMapping.KnownFolder folder, string relativePath);

        /// <summary>
        /// Returns an IFileInfo for a file located beneath the specified subfolder of a raw folder tree.
        /// </summary>
        IFileInfo GetFileInfo(Environment.SpecialFolder folder, string relativePath);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder);
        
        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(string folder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder, params string[] subFolder);
        
        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder, params string[] subFolder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(string folder, params string[] subFolder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder, Environment.SpecialFolderOption option); 

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed folder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(string folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option, params string[] subFolder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(Environment.SpecialFolder folder, Environment.SpecialFolderOption option, params string[] subFolder);

        /// <summary>
        /// Returns and IDirectoryInfo representing the folder tree located below the specifed subfolder. 
        /// </summary>
        IDirectoryInfo GetDirectoryInfo(string folder, Environment.SpecialFolderOption option, params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(PathMapping.KnownFolder folder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(Environment.SpecialFolder folder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(string folder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(PathMapping.KnownFolder folder, params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(Environment.SpecialFolder folder, params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(string folder, params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder.
        /// </summary>
        string GetFolderPath(string folder, Environment.SpecialFolderOption option);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(PathMapping.KnownFolder folder, Environment.SpecialFolderOption option,
            params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(Environment.SpecialFolder folder, Environment.SpecialFolderOption option,
            params string[] subFolder);

        /// <summary>
        /// Returns the path for the SpecialFolder described in folder and then appends the subfolder.
        /// </summary>
        string GetFolderPath(string folder, Environment.SpecialFolderOption option,
            params string[] subFolder);

        /// <summary>
        /// Returns the absolute path for the specifed subfolder beneath a well known folder.
        /// </summary>
        string GetPath(string folder);

        /// <summary>
        /// Returns the absolute path for the specifed subfolder beneath a well known folder.
        /// </summary>
        string GetPath(string folder, params string[] subFolder);

        /// <summary>
        /// Returns the Ip on the bus based on the known InetConfig.xml
        /// </summary>
        string GetIpAddressFromBusInstance(string busInstance);

        /// <summary>
        /// Attention: the returned directories may currently not exist!
        /// </summary>
        string[] GetKxrDirectories();

        /// <summary>
        /// reads a node from robot_data.bin
        /// </summary>
        string GetRobotData(RobotDataElement robotDataElement);

        /// <summary>
        /// reads XPath representative node from VERSIONS.EN.XML. Has only been tested for Version and Build atm
        /// </summary>
        string GetVersionInfo(VersionInfoElement versionInfoElement);

        /// <summary>
        /// Selects a kxrs sub directory by given name from the system's KRC KSS configuration folder 
        /// e.g. "C:\KRC\Roboter\KSS\8.x\Config\Users\NovaLandaliaUser.KRCUser8.22"
        /// </summary>
        IDirectoryInfo SelectKssConfigSubDirectory(string directoryName);

        /// <summary>
        /// Selects a kxrs file by given name from the system's KRC KSS configuration folder
        /// e.g. "C:\KRC\Roboter\KSS\8.x\Config\Users\NovaLandaliaUser.KRCUser8.22\StartupUser.src"
        /// </summary>
        IFileInfo SelectKssConfigFile(string fileName);

        /// <summary>
        /// Uses an XPath expression to find an appropriate string in a provided robcor\userkrl\userkrlcfg.xml file and tries to parse it to boolean.
        /// </summary>
        bool TryReadBooleanFromXmlConfig(IFileInfo krcXmlConfigFilePath, string xmlNavigationPath, out bool val);

        
    }

    /// <summary>
    /// Flags: every value except Unknown is a distinct power of two, and 8 is not assigned. For
    /// example, Virtual | KssWin = 4 + 16 = 20. Unknown is 0, so HasFlag(Unknown) is true for every
    /// value; compare with Unknown directly instead.
    /// </summary>
    [Flags]
    public enum KrcPlatformType
    {
        Unknown = 0,
        Cabinet = 1,
        Office = 2,
        Virtual = 4,

        /// <summary>
        /// These bits start at 16, so they never overlap Cabinet, Office or Virtual and can be
        /// combined with them.
        /// </summary>
        KssWin = 16,
        KssLx = 32,
        SunRise = 64,
        RoX = 128
    }

    /// <summary>
    /// Selects the node that GetRobotData reads. Values are numbered implicitly from 0 in
    /// declaration order, so reordering changes the numbers.
    /// </summary>
    public enum RobotDataElement
    {
        LanguageID,
        RobotName,
        RobotRuntime,
        SerialNumber
    }

    /// <summary>
    /// acces VERSIONS.{language}.XML elements
    /// </summary>
    public enum VersionInfoElement
    {
        /// <summary>
        /// Selects the element that GetVersionInfo reads. Values are numbered implicitly from 0 in
        /// declaration order, so inserting or reordering members changes existing numbers.
        /// </summary>
        Version,
        Build,
        KRCVersion,
        ProductName,
        InstallationDate,
        Customer,
        SetupSourceDir,
        MadaDir,
        InstallationDir,
        Date,
        Arch,
        Major,
        Minor,
        VendorSpecificVersion,
        ProductVariant,
        BuildDate
    }
}
