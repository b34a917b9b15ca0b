/*
 * Loads the black-list JSON into a BlackListConfiguration, returning null for a missing file or,
 * after logging, for any read or deserialization error.
 */
using System;
using System.IO.Abstractions;
using System.Text.Json;
using TorteRen.Core.Trace;

namespace TorteRen.Framework.Components.KSS.KrlVariables.Configuration
{
    public static class BlackListParser
    {
        public static BlackListConfiguration CreateBlackList(IFileInfo jsonFile)
        {
            if (!jsonFile.Exists)
            {
                return null;
            }

            try
            {
                using (var fileStream = jsonFile.OpenRead())
                {
                    // Result blocks until the asynchronous deserialization finishes, and the
                    // stream is disposed once it returns.
                    return JsonSerializer.DeserializeAsync<BlackListConfiguration>(
                        fileStream).Result;
                }
            }
            catch (Exception e)
            {
                LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(
                    $"BlackListConfiguration: File {jsonFile.FullName} is invalid: {e.Message}");
                return null;
            }
        }
    }
}
