/*
 * Builds a temporary KRC folder holding three operate source files, points CROSS3KRC_ROOT at it
 * and CROSS3_PROCESS_NAME at this process, then invokes the entry point of the assembly that holds
 * SyncSystemVariables with the cache folder as its only argument, and checks what arrives there.
 * xUnit builds a new instance for each fact, so each test gets its own folder and freshly set
 * variables. Dispose clears both variables and deletes the whole tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using Landalia.SynchronizeOperateSrc;
using Xunit;

namespace SynchronizeOperateSrc.Tests
{
    /// <summary>
    /// Runs 024's entry point against the stand-in controller, whose KRC:\ drive is a temporary folder
    /// (CROSS3KRC_ROOT); this test process stands for the controller process (CROSS3_PROCESS_NAME).
    /// </summary>
    public sealed class SynchronizeOperateSrcTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps overlapping runs from sharing a folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SynchronizeOperateSrc.Tests." + Guid.NewGuid().ToString("N"));
        private readonly string controller;
        private readonly string target;

        public SynchronizeOperateSrcTests()
        {
            controller = Path.Combine(folder, "KRC");
            target = Path.Combine(folder, "cache");
            Directory.CreateDirectory(Path.Combine(controller, "R1"));
            File.WriteAllText(Path.Combine(controller, "$OPERATE.SRC"), "DEF $OPERATE()\r\nEND\r\n");
            // This file is named in lower case, while the tests look for $OPERATE_2.SRC in the
            // target.
            File.WriteAllText(Path.Combine(controller, "$operate_2.src"), "DEF $OPERATE_2()\r\nEND\r\n");
            // The copy of this file from the R1 subfolder is expected as $OPERATE_R1.SRC, so it
            // does not collide with the top-level $OPERATE.SRC in the target.
            File.WriteAllText(Path.Combine(controller, "R1", "$OPERATE.SRC"), "DEF $OPERATE_R1()\r\nEND\r\n");
            Environment.SetEnvironmentVariable("CROSS3KRC_ROOT", controller);
            // Using the current process's name means the check for a running controller process
            // finds one.
            Environment.SetEnvironmentVariable("CROSS3_PROCESS_NAME", Process.GetCurrentProcess().ProcessName);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CROSS3KRC_ROOT", null);
            Environment.SetEnvironmentVariable("CROSS3_PROCESS_NAME", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// EntryPoint is the assembly's Main, and the object array passes one string array, holding
        /// only the target path, as its args. Exceptions thrown by Main reach the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private void RunMain() => typeof(SyncSystemVariables).Assembly.EntryPoint.Invoke(null, new object[] { new[] { target } });

        [Fact]
        public void CopiesTheOperateFilesFromTheControllerIntoTheTargetFolder()
        {
            RunMain();

            Assert.Equal("DEF $OPERATE()\r\nEND\r\n", File.ReadAllText(Path.Combine(target, "$OPERATE.SRC")));
            Assert.Equal("DEF $OPERATE_2()\r\nEND\r\n", File.ReadAllText(Path.Combine(target, "$OPERATE_2.SRC")));
            Assert.Equal("DEF $OPERATE_R1()\r\nEND\r\n", File.ReadAllText(Path.Combine(target, "$OPERATE_R1.SRC")));
        }

        [Fact]
        public void AFileTheControllerLacksIsSkippedAndTheOthersAreCopied()
        {
            File.Delete(Path.Combine(controller, "$operate_2.src"));

            RunMain();

            Assert.True(File.Exists(Path.Combine(target, "$OPERATE.SRC")));
            Assert.False(File.Exists(Path.Combine(target, "$OPERATE_2.SRC")));
            Assert.True(File.Exists(Path.Combine(target, "$OPERATE_R1.SRC")));
        }

        [Fact]
        public void NothingIsCopiedWhileTheControllerProcessIsNotRunning()
        {
            // No running process has this name, so the entry point stops before the target folder
            // is ever created.
            Environment.SetEnvironmentVariable("CROSS3_PROCESS_NAME", "NoSuchControllerProcess");

            RunMain();

            Assert.False(Directory.Exists(target));
        }
    }
}
