using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace NormeTra.UaBase
{
    /// <summary>
    /// A set of utility functions for working with file paths.
    /// </summary>
    public static class FilePathUtils
    {
        /// <summary>
        /// Replaces invalid characters in a filename to ensure it will work on all platforms.
        /// </summary>
        /// <param name="name">The string the makes up the file name.</param>
        /// <returns>A valid file name.</returns>
        public static string MakeValidFileName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                // Null or empty input gives a one character name rather than an empty one.
                return "_";
            }

            // Fast path that returns the input unchanged when none of these characters is present.
            if (name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) < 0)
            {
                return name;
            }

            StringBuilder buffer = new StringBuilder();

            for (int ii = 0; ii < name.Length; ii++)
            {
                if ("\\/:*?\"<>|".IndexOf(name[ii]) != -1)
                {
                    // Each reserved character becomes one '+', so the length stays the same; for
                    // example "a:b" becomes "a+b".
                    buffer.Append("+");
                }
                else
                {
                    buffer.Append(name[ii]);
                }
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Returns an absolute file path.
        /// </summary>
        /// <param name="filePath">The file path to translate.</param>
        /// <returns>An absolute file path.</returns>
        public static string GetAbsoluteFilePath(string filePath)
        {
            return GetAbsoluteFilePath(filePath, null);
        }

        /// <summary>
        /// Returns an absolute file path.
        /// </summary>
        /// <param name="filePath">The file path to translate.</param>
        /// <param name="settings">The settings that control how the path is resolved.</param>
        /// <returns>An absolute file path.</returns>
        public static string GetAbsoluteFilePath(string filePath, FilePathSettings settings)
        {
            if (settings == null)
            {
                settings = new FilePathSettings();
            }

            // Returns null for null or empty input, which ends in the final return null below.
            filePath = ReplaceSpecialFolderNames(filePath, settings);

            if (!String.IsNullOrEmpty(filePath))
            {
                FileInfo file = new FileInfo(filePath);

                // A rooted path is checked once with no current-directory retry; a relative path
                // is only tried when checking the current directory is allowed.
                if (Path.IsPathRooted(filePath))
                {
                    return CheckFilePath(file, settings);
                }

                if (!settings.DoNotCheckCurrentDirectory)
                {
                    if (!file.Exists)
                    {
                        file = new FileInfo(Path.Combine(PlatformUtils.GetCurrentDirectory(), filePath));
                    }

                    filePath = CheckFilePath(file, settings);
                    
                    if (filePath != null)
                    {
                        return filePath;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an absolute directory path.
        /// </summary>
        /// <param name="dirPath">The directory path to translate.</param>
        /// <returns>The absolute directory path.</returns>
        public static string GetAbsoluteDirectoryPath(string dirPath)
        {
            return GetAbsoluteDirectoryPath(dirPath, null);
        }

        /// <summary>
        /// Returns an absolute directory path.
        /// </summary>
        /// <param name="dirPath">The directory path to translate.</param>
        /// <param name="settings">The settings that control how the path is resolved.</param>
        /// <returns>The absolute directory path.</returns>
        public static string GetAbsoluteDirectoryPath(string dirPath, FilePathSettings settings)
        {
            if (settings == null)
            {
                settings = new FilePathSettings();
            }

            // Kept so the error message shows the path as the caller wrote it, before symbols were
            // replaced.
            string originalDirPath = dirPath;

            dirPath = ReplaceSpecialFolderNames(dirPath, settings);

            if (!String.IsNullOrEmpty(dirPath))
            {
                DirectoryInfo dir = new DirectoryInfo(dirPath);

                bool isPathRooted = Path.IsPathRooted(dirPath);

                // check if directory exists.
                if (isPathRooted)
                {
                    // ok, we'll take it.
                    if (dir.Exists)
                    {
                        return dirPath;
                    }

                    // create the directory.
                    if (settings.CreateAlways)
                    {
                        // Rooted paths are created where they stand.
                        dir = Directory.CreateDirectory(dirPath);
                        return dir.FullName;
                    }
                    
                    // do not check anything else.
                    if (settings.ReturnValidButMissing)
                    {
                        return dir.FullName;
                    }
                }

                // make relative -> absolute.
                // check in current directory.
                if (!isPathRooted)
                {
                    // A relative path that does not exist is tried next against the current
                    // directory, then against the executable's folder.
                    if (!settings.DoNotCheckCurrentDirectory && !dir.Exists)
                    {
                        dir = new DirectoryInfo(Path.Combine(PlatformUtils.GetCurrentDirectory(), dirPath));
                    }

                    if (!dir.Exists)
                    {
                        string filePath = PlatformUtils.GetExecutableFileName();

                        if (!String.IsNullOrEmpty(filePath))
                        {
                            FileInfo file = new FileInfo(filePath);

                            if (file.Exists)
                            {
                                dir = new DirectoryInfo(file.DirectoryName + "\\" + dirPath);
                            }
                        }
                    }

                    if (dir.Exists)
                    {
                        return dir.FullName;
                    }

                    if (settings.CreateAlways)
                    {
                        // Creation uses the path as given, so it is resolved against the current
                        // directory even when the executable's folder was searched before.
                        dir = Directory.CreateDirectory(dirPath);
                        return dir.FullName;
                    }

                    // do not check for file.
                    if (settings.ReturnValidButMissing)
                    {
                        return dir.FullName;
                    }
                }
            }

            // Reached for empty input or an unresolved path; this throws unless exceptions are
            // suppressed.
            if(!settings.SuppressExceptions)
            {
                throw new StatusException(StatusCodes.BadConfigurationError, "Directory does not exist: {0}\r\nCurrent directory is: {1}", originalDirPath, PlatformUtils.GetCurrentDirectory());
            }
            
            return null;
        }

        /// <summary>
        /// Replaces the special folder names in the path.
        /// </summary>
        /// <param name="input">The path to translate.</param>
        /// <param name="settings">The settings that provide additional symbols.</param>
        /// <returns>The translated path.</returns>
        private static string ReplaceSpecialFolderNames(string input, FilePathSettings settings)
        {
            if (String.IsNullOrEmpty(input))
            {
                return null;
            }

            // check for unc or local paths
            if (input.Length > 1)
            {
                // UNC paths and drive-letter paths are returned untouched, so '%' expansion
                // applies only at the very start.
                if ((input[0] == '\\' && input[1] == '\\') || (input[1] == ':'))
                {
                    return input;
                }
            }

            if (input[0] != '%')
            {
                return input;
            }

            string specialFolderName = null;
            string remainingPath = null;

            // A missing closing '%' makes the rest of the string the symbol name with nothing left
            // over; for example "%Foo" gives the name "Foo".
            int index = input.IndexOf('%', 1);

            if (index == -1)
            {
                specialFolderName = input.Substring(1);
                remainingPath = String.Empty;
            }
            else
            {
                specialFolderName = input.Substring(1, index-1);
                remainingPath = input.Substring(index+1);
            }

            StringBuilder buffer = new StringBuilder();
            bool isExistingFolder = false;

            // Additional symbols override environment variables and are compared without regard to
            // case.
            foreach (KeyValuePair<string, string> entry in settings.AdditionalSymbols)
            {
                if (String.Compare(specialFolderName, entry.Key, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (entry.Value == null)
                    {
                        // A null value skips the additional symbols and falls back to the
                        // environment lookup with the original name.
                        break;
                    }

                    if(entry.Value[0] != '%')
                    {
                        buffer.Append(entry.Value);
                        isExistingFolder = true;
                        break;
                    }

                    // A value that starts with '%' is used as the name passed to the environment
                    // and special-folder lookup; it is not expanded again.
                    specialFolderName = entry.Value;
                    break;
                }
            }

            if (!isExistingFolder)
            {
                string specialFolderPath = null;

                try
                {
                    specialFolderPath = System.Environment.GetEnvironmentVariable(specialFolderName);

                    if (String.IsNullOrEmpty(specialFolderPath))
                    {
                        // An empty or missing environment variable falls back to the platform's
                        // special-folder mapping.
                        specialFolderPath = PlatformUtils.MapSpecialFolderPath(specialFolderName);
                    }
                }
                catch (Exception)
                {
                    // invalid folder name specified.
                }

                // An unresolved symbol leaves the buffer empty, so only the remaining path is
                // returned; for example "%X%\a" gives "\a".
                buffer.Append(specialFolderPath);
            }

            // A separator is added only when the folder does not already end with one, so
            // "C:\data" and "x" give "C:\data\x".
            if (buffer.Length > 0 && buffer[buffer.Length-1] != Path.DirectorySeparatorChar && buffer[buffer.Length-1] != Path.AltDirectorySeparatorChar)
            {
                buffer.Append(Path.DirectorySeparatorChar);
            }

            buffer.Append(remainingPath);
            
            return buffer.ToString();
        }

        /// <summary>
        /// Creates the file for the caller.
        /// </summary>
        /// <param name="file">The file to create.</param>
        /// <param name="suppressExceptions">Whether to return false instead of throwing on error.</param>
        /// <returns>True on success.</returns>
        private static bool CreateFile(FileInfo file, bool suppressExceptions)
        {
            try
            {
                if (!file.Directory.Exists)
                {
                    Directory.CreateDirectory(file.DirectoryName);
                }

                // CreateNew fails if the file appeared since it was checked; that failure is
                // logged and then rethrown or returned as false.
                using (FileStream ostrm = file.Open(FileMode.CreateNew, FileAccess.ReadWrite))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                TraceBase<TraceStackModuleInfo>.System(e, "Could not create file: {0}", file.FullName);

                if (!suppressExceptions)
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns the full path when the file exists; otherwise it creates the file, returns the
        /// path anyway, returns null, or throws, depending on the settings.
        /// </summary>
        private static string CheckFilePath(FileInfo file, FilePathSettings settings)
        {
            if (file.Exists)
            {
                return file.FullName;
            }

            if (!settings.CreateAlways)
            {
                // don't care if it exists.
                if (settings.ReturnValidButMissing)
                {
                    return file.FullName;
                }

                if(!settings.SuppressExceptions)
                {
                    throw new StatusException(StatusCodes.BadConfigurationError, "File does not exist: {0}\r\nCurrent directory is: {1}", file.FullName, PlatformUtils.GetCurrentDirectory());
                }

                return null;
            }

            if (!CreateFile(file, settings.SuppressExceptions))
            {
                return null;
            }

            return file.FullName;
        }
    }

    /// <summary>
    /// Controls the operation of the resolve method.
    /// </summary>
    public class FilePathSettings
    {
        private Dictionary<string, string> m_additionalSymbols;

        /// <summary>
        /// Whether to create the file path if it does not exist.
        /// </summary>
        public bool CreateAlways { get; set; }

        /// <summary>
        /// Whether to check in the current directory.
        /// </summary>
        public bool DoNotCheckCurrentDirectory { get; set; }

        /// <summary>
        /// Whether to throw exceptions if parts of the path do not exist.
        /// </summary>
        public bool SuppressExceptions { get; set; }

        /// <summary>
        /// Whether to return the path if it is valid but missing.
        /// </summary>
        public bool ReturnValidButMissing { get; set; }

        /// <summary>
        /// A list of additional symbols that can be replaced in the file path.
        /// </summary>
        public IDictionary<string, string> AdditionalSymbols 
        { 
            get 
            { 
                if (m_additionalSymbols == null)
                {
                    // Created on first access, so callers can add entries without creating the
                    // dictionary.
                    m_additionalSymbols = new Dictionary<string, string>();
                }

                return m_additionalSymbols; 
            }
        }
    }
}
