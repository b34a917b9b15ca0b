/*
 * Opens a project archive whose first entry is itself a zip, then walks that inner zip's entries
 * once, in order, to fill one PlcResource. From folder paths it takes program names, the
 * configuration name and the resource name; from file contents it takes external variables, task
 * settings and the program instances each task runs. Every check runs against every entry, so
 * entry order matters: external variables attach only to programs already listed, task filtering
 * uses the resource name found so far, and instance mapping needs the task list. The resources
 * field is shared across calls: each stream parse replaces Tasks and Programs but keeps
 * Configuration and Resource from earlier calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using TorteRen.Core.Trace;

namespace TorteRen.ProConOS.Configuration
{
    public class ResourceParser
    {
        /// <summary>
        /// Every call returns this same instance, so a result held from an earlier parse changes
        /// when the next parse runs.
        /// </summary>
        private readonly PlcResource resources = new PlcResource();

        public PlcResource GetPlcResources(IFileInfo fileInfo)
        {
            // A missing file gives null instead of an exception.
            if (!fileInfo.Exists)
            {
                return null;
            }

            using (var stream = fileInfo.OpenRead())
            {
                return GetPlcResources(stream);
            }
        }

        public PlcResource GetPlcResources(Stream fileStream)
        {
            resources.Tasks = new List<PlcTasks>();
            resources.Programs = new List<PlcPrograms>();

            using (var zipFile = new ZipFile(fileStream))
            {
                // Only entry 0 of the outer archive is opened; all parsing below reads the inner
                // zip.
                using (var innerFile = new ZipFile(zipFile.GetInputStream(0)))
                {
                    for (int i = 0; i < innerFile.Count; i++)
                    {

                        #region Find Programs

                        // Matches a folder exactly one level under POE: "POE/Main/" splits into
                        // "POE", "Main" and "", three parts, while "POE/Main/Sub/" gives four and
                        // is skipped.
                        if (innerFile[i].ToString().StartsWith(@"POE/") &&
                            innerFile[i].ToString().EndsWith("/") &&
                            innerFile[i].ToString().Split('/').Length == 3)
                        {
                            // GetPlcProgram always returns an object, so this check always passes.
                            PlcPrograms plcPrograms = GetPlcProgram(innerFile, i);
                            if (plcPrograms != null)
                            {
                                resources.Programs.Add(plcPrograms);
                            }
                        }

                        #endregion Find Programs

                        #region Find External Vars

                        // The prefix has no slash, so any src.st1 below POE counts. Its program is
                        // looked up by the second path segment, so that program's folder entry
                        // must come earlier.
                        if (innerFile[i].ToString().StartsWith(@"POE") &&
                            innerFile[i].ToString().EndsWith("src.st1"))
                            GetPlcExternalVars(innerFile, i, resources.Programs);

                        #endregion Find External Vars

                        #region Find Configuration

                        // For "C/Conf1/" the configuration becomes "Conf1"; if several entries
                        // match, the last one wins.
                        if (innerFile[i].ToString().StartsWith(@"C/", StringComparison.OrdinalIgnoreCase) &&
                            innerFile[i].ToString().EndsWith(@"/", StringComparison.OrdinalIgnoreCase) &&
                            !innerFile[i].ToString().Contains("/R/") &&
                            innerFile[i].ToString().Split('/').Length > 1)
                            resources.Configuration = (innerFile[i].ToString().Split('/'))[1];

                        #endregion Find Configuration

                        #region Find Resources

                        if (innerFile[i].ToString().StartsWith(@"C/", StringComparison.OrdinalIgnoreCase) &&
                            innerFile[i].ToString().Contains("/R/") &&
                            innerFile[i].ToString().EndsWith("/", StringComparison.OrdinalIgnoreCase))
                        {
                            // "C/Conf1/R/Res1/" splits into "C", "Conf1", "R", "Res1" and "", so
                            // index 3 is the resource name.
                            string[] split = (innerFile[i].ToString().Split('/'));
                            if (split.Length > 3)
                            {
                                resources.Resource = split[3];
                            }
                        }

                        #endregion Find Resources

                        #region Find Tasks

                        // While Resource is still null, the concatenations give ".SET" and
                        // "DEF.SET", which every candidate contains, so no task is taken before
                        // the resource folder entry has been seen.
                        if (innerFile[i].ToString().StartsWith(@"C/", StringComparison.OrdinalIgnoreCase) &&
                            innerFile[i].ToString().Contains(@"/R/") &&
                            !innerFile[i].ToString().Contains(resources.Resource + ".SET") &&
                            !innerFile[i].ToString().Contains(resources.Resource + "DEF.SET") &&
                            !innerFile[i].ToString().EndsWith(@"DET.SET") &&
                            !innerFile[i].ToString().Contains(@"@$@$@$@$") &&
                            innerFile[i].ToString().EndsWith(@".SET", StringComparison.OrdinalIgnoreCase))
                        {
                            var task = GetTask(innerFile, i);
                            if (!string.IsNullOrEmpty(task.Type)) // Make sure a task has been found
                            {
                                resources.Tasks.Add(task);
                            }

                        }
                        #endregion Find Tasks

                        #region Find Instances of Programs executed per Task

                        // Exact equality matches only a src.st1 at the inner archive's root; tasks
                        // listed after it get no instances.
                        if (innerFile[i].ToString().Equals("src.st1"))
                            GetProgramsExecutedRef(innerFile, i);

                        #endregion Find Instances of Programs executed per Task
                    }
                    return resources;
                }
            }
        }

        /// <summary>
        /// Reads the file line by line. A header line naming the configuration selects the current
        /// task, and the following lines, until the next header, add instances to that task and
        /// bind programs to them.
        /// </summary>
        public void GetProgramsExecutedRef(ZipFile zipFile, int index)
        {
            string StructuredText = "";

            using (StreamReader reader = new StreamReader(zipFile.GetInputStream(index)))
                StructuredText += reader.ReadToEnd();
            string[] lines =
                StructuredText.Split(new[] {"\r\n", "\r", "\n"}, StringSplitOptions
                    .None);
            // -1 means no task is selected, so lines before the first header, or under a header
            // whose task is unknown, are ignored.
            int taskIndex = -1;
            PlcInstance lastInstance = null;

            foreach (var line in lines)
            {
                if (line.Contains(@"C\" + resources.Configuration) && !line.Contains(@"GlobalVars"))
                {
                    // For "C\Conf1\R\Res1\Cyclic" the group captures "Cyclic", the word after the
                    // last backslash.
                    const string pattern = @"C\\.*\\.\\.*\\(?<task>\w+)";
                    string taskRef = Regex.Match(line, pattern).Groups["task"].Value;
                    taskIndex = resources.Tasks.FindIndex(x => x.Name.Equals(taskRef));
                }
                if (!line.Contains(@"C\" + resources.Configuration) &&
                    !line.Contains(@".VGR") &&
                    !line.Contains(@".CNF") &&
                    !line.Contains(@"@HW") &&
                    taskIndex >= 0 &&
                    !line.Contains(@"Global_Variables") &&
                    !line.Contains(@"IO_Configuration"))
                {
                    PlcTasks plcTasks = resources.Tasks[taskIndex];
                    if (plcTasks.Instances == null)
                    {
                        plcTasks.Instances = new List<PlcInstance>();
                    }

                    string program = Regex.Match(line, @"(?<program>\w+)\s+IPC").Groups["program"].Value;
                    // Takes a leading word followed by a space and "0", so "Inst1 0 0" yields
                    // "Inst1"; otherwise the result is empty.
                    string instance = Regex.Match(line, @"^((?<instance>\w+)\b)\s0\s0?").Groups["instance"].Value;
                    PlcInstance instance1 = new PlcInstance {Name = instance.TrimEnd('\t')};

                    // Names of one or two characters, which includes empty matches, and names
                    // equal to a task name are not treated as instances.
                    if (instance1.Name.Length > 2 && !resources.Tasks.Any(x => x.Name.Equals(instance1.Name)))
                    {
                        resources.Tasks[taskIndex].Instances.Add(instance1);
                        lastInstance = instance1;
                    }
                    // A program name binds to the most recently added instance, which may come
                    // from this line or an earlier one.
                    if (program.Length > 2 && lastInstance != null)
                    {
                        try
                        {
                            // When no program matches, Find returns null and the instance's
                            // Program becomes null.
                            PlcPrograms found = resources.Programs?.Find(x => (x.Name != null) && x.Name.Equals(program));
                            lastInstance.Program = found;
                        }
                        catch (Exception e)
                        {
                            TorteRen.Core.Trace.LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "Cannot find plc program: " + program);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects every name declared in VAR_EXTERNAL blocks and replaces the owning program's
        /// ExternalVars list with them.
        /// </summary>
        private void GetPlcExternalVars(ZipFile zipFile, int index, List<PlcPrograms> plcPrograms)
        {
            string StructuredText = "";

            using (StreamReader reader = new StreamReader(zipFile.GetInputStream(index)))
                StructuredText += reader.ReadToEnd();

            // The lazy match stops at the first END_VAR, so each block is matched separately.
            Regex externalVars = new Regex(@"VAR_EXTERNAL(\s|.)*?END_VAR");
            // Takes the word after whitespace and before a colon, so "  Speed : INT;" yields
            // "Speed".
            Regex externalVarNames = new Regex(@"\s+(?<extvar>\w+).*:");

            List<string> moduleExtVars = new List<string>();
            foreach (Match referenceSection in externalVars.Matches(StructuredText))
            {
                foreach (Match varname in externalVarNames.Matches(referenceSection.Value))
                {
                    moduleExtVars.Add(varname.Groups["extvar"].Value);
                }
            }
            string[] split = zipFile[index].ToString().Split('/');
            // split[1] is the program folder name; single-character names and files with no
            // external variables leave the program untouched.
            if (split[1].Length > 1 && moduleExtVars.Any())
            {
                PlcPrograms program = plcPrograms.Find(programs1 => programs1.Name == split[1]);
                if (program != null)
                {
                    program.ExternalVars = moduleExtVars;
                }
            }
        }

        /// <summary>
        /// The program is returned even when the name is a single character, so it is then listed
        /// with a null Name.
        /// </summary>
        private PlcPrograms GetPlcProgram(ZipFile zipFile, int index)
        {
            string[] split = zipFile[index].ToString().Split('/');
            var plcProgram = new PlcPrograms();

            //Program	
            if (split[1].Length > 1)
            {
                plcProgram.Name = split[1];
            }

            return plcProgram;
        }

        private PlcTasks GetTask(ZipFile zipFile, int index)
        {
            // Index of the last path segment, which is the file name.
            var zipLength = zipFile[index].ToString().Split('/').Length - 1;
            string name = zipFile[index].ToString().Split('/')[zipLength];
            // Drops the four-character ".SET" suffix, so "Fast.SET" gives the task name "Fast".
            name = name.Substring(0, name.Length - 4);
            var task = new PlcTasks { Name = name };
            string taskOptions = string.Empty;

            using (var reader = new StreamReader(zipFile.GetInputStream(index)))
                taskOptions += reader.ReadToEnd();

            foreach (var option in taskOptions.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
            {
                if (option.Contains("INTERVAL"))
                {
                    // int.Parse throws when a matching line has no digits, and the exception
                    // leaves GetPlcResources.
                    task.Interval = int.Parse(Regex.Match(option, @"\d+").Value);
                }
                if (option.Contains("PRIORITY"))
                {
                    task.Priority = int.Parse(Regex.Match(option, @"\d+").Value);
                }
                if (option.Contains("WATCHDOG"))
                {
                    task.WatchDog = int.Parse(Regex.Match(option, @"\d+").Value);
                }
                if (option.Contains("TYPE"))
                {
                    // Takes the first word preceded by whitespace; if several lines contain TYPE,
                    // the last one wins.
                    task.Type = Regex.Match(option, @"\s+\w+").Value.Trim();
                }
                if (option.Contains("SINGLE") || option.Contains("SPG"))
                {
                    task.Single = Regex.Match(option, @"\s+\w+").Value.Trim();
                }
            }

            return task;
        }
    }
}
