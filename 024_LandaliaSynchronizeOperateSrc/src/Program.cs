using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Landalia.SynchronizeOperateSrc
{
    /// <summary>
    ///   This program uses the COM-Commands from Cross3 to get the OperateSrc files back to memory
    ///   and stores them in a cache folder.
    /// </summary>
    public static class Program
    {
        // Folder where the actual OperateSrc files will be stored in.
        private static string cacheDirectory;

        private static void Main(string[] args)
        {
            System.Console.WriteLine("Start System Variable synchronization!");

            // Exactly one argument overrides the cache folder; none or several fall back to the
            // common application data folder.
            cacheDirectory = args.Length == 1 ? args[0] : Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                "LANDALIA", "OperateSrcCache");
            // CROSS3_PROCESS_NAME names the process that serves the controller when it is not the kernel "Cross3".
            var cross3KernelProcess =
                Process.GetProcessesByName(System.Environment.GetEnvironmentVariable("CROSS3_PROCESS_NAME") ?? "Cross3").FirstOrDefault();
            // Nothing is copied unless the controller kernel process is running, because the COM
            // service depends on it.
            if (cross3KernelProcess == null || cross3KernelProcess.HasExited)
            {
                System.Console.WriteLine("Cross3 service is not running!");
                return;
            }

            var syncSystemVariables = new SyncSystemVariables();
            syncSystemVariables.GetOperateSrc(cacheDirectory);
        }

    }

    /// <summary>
    ///   This class do the copying of OperateSrc files into a certain folder.
    /// </summary>
    public class SyncSystemVariables
    {
        /// <summary>
        /// The _R1 entry is stored locally under this flat name but read from the R1 subfolder on
        /// the controller.
        /// </summary>
        private static readonly string[] OperateFiles = { "$OPERATE.SRC", "$OPERATE_2.SRC", "$OPERATE_R1.SRC" };

        public void GetOperateSrc(string cacheDirectory)
        {
            System.Console.WriteLine("Write files to " + cacheDirectory + "!");

            // CreateDirectory also creates missing parent folders.
            if (!Directory.Exists(cacheDirectory))
            {
                Directory.CreateDirectory(cacheDirectory);
            }

            foreach (string operateFile in OperateFiles)
            {
                string destFile = Path.Combine(cacheDirectory, operateFile);
                string chamberFile = operateFile;

                if (operateFile.Contains("_R1"))
                {
                  chamberFile = "R1\\$OPERATE.SRC";
                }

                try
                {
                    // The source is an address on the controller, not a local file path.
                    var source = "KRC:\\" + chamberFile + " /ADS";
                    System.Console.WriteLine("Read from " + source + "!");
                    var data = KrcSyncFileCommands.CopyFile2Mem(source, CopyFlags.None);
                    // File.Create overwrites any earlier cached copy of the file.
                    using (FileStream file = File.Create(destFile))
                    {
                        file.Write(data, 0, data.Length);
                    }
                }
                catch (KrcException krcException)
                {
                    System.Console.WriteLine(krcException);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    System.Console.WriteLine(ex);
                    break;
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e);
                    break;
                }
            }
        }
    }
}
