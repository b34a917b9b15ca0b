using System;
using System.Collections.Generic;

namespace TorteRen.Framework.Components.PubSubConfiguration.PublisherConfiguration.Json
{
    // Publishes the files that the method TriggerMethodName of the state machine at StateMachinePath hands out.
    public class PubSubTriggeredFilesDataSet : PubSubFilesDataSet
    {
        public string StateMachinePath { get; set; }

        public string TriggerMethodName { get; set; }

        public List<string> InputArguments { get; set; } = new List<string>();

        public TimeSpan TriggerInterval { get; set; }

        public int RetryCount { get; set; }

        public TimeSpan RetryDelay { get; set; }

        public bool DeleteAfterTransfer { get; set; }
    }
}
