// Stand-in for the controller's diagnosis program KrcDiag.exe: it collects the controller's data (the folder Roboter of
// the data root: configuration, logs, KRC drive) into a result zip KRCDiag_<time>.zip in ProgramData/KRCDiag and exits
// with 0. The data root is the folder above its own (the program files folder), as ProgramFiles, ProgramData and
// Roboter lie side by side in the server's shipped data root.
using System;
using System.IO;
using System.IO.Compression;

namespace KrcDiag
{
    internal static class Program
    {
        private static int Main()
        {
            string root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, ".."));
            string results = Directory.CreateDirectory(Path.Combine(root, "ProgramData", "KRCDiag")).FullName;
            string result = Path.Combine(results, $"KRCDiag_{DateTime.Now:yyyyMMdd_HHmmss}.zip");
            using (ZipArchive zip = ZipFile.Open(result, ZipArchiveMode.Create))
            {
                foreach (string file in Directory.EnumerateFiles(Path.Combine(root, "Roboter"), "*", SearchOption.AllDirectories))
                {
                    zip.CreateEntryFromFile(file, Path.GetRelativePath(root, file).Replace('\\', '/'));
                }
            }

            Console.WriteLine(result);
            return 0;
        }
    }
}
