/*
 * Carries a progress report: a percentage from 0 to 100, a message text, a message key and
 * optional attribute strings.
 */
namespace TorteRen.Framework.KssDiagnosisMonitorSource.PRIDERIA.Contracts.DeviceInfo
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "LANDALIARoboter.Contracts")]
    public class ProgressInfo
    {
        private int percentage;

        public ProgressInfo()
        {
            this.ProgressMessage = string.Empty;
        }
        
        public ProgressInfo(int percentage)
            : this(percentage, string.Empty, ProgressKey.None)
        {
        }

        public ProgressInfo(int percentage, string message, ProgressKey messageKey, params string[] messageAttributes)
        {
            // Both the constructor and the ProgressValue setter go through the same range check.
            // For example, 100 is stored and 101 throws ArgumentOutOfRangeException.
            this.ProgressValue = CheckContsraint(percentage);
            // A null message throws. The single-argument constructor passes an empty string and
            // ProgressKey.None instead.
            this.ProgressMessage = message ?? throw new ArgumentNullException("message");
            this.ProgressMessageKey = messageKey;
            this.ProgressAttributes = messageAttributes;
        }

        [DataMember]
        public string[] ProgressAttributes { get; set; }

        [DataMember]
        public string ProgressMessage { get; set; }

        [DataMember]
        public ProgressKey ProgressMessageKey { get; set; }

        [DataMember]
        public int ProgressValue
        {
            get => this.percentage;
            // The check also runs when a serializer assigns this data member, so an out-of-range
            // value in the received data fails.
            set => this.percentage = CheckContsraint(value);
        }

        private static int CheckContsraint(int newValue)
        {
            // Both bounds are inclusive: 0 and 100 pass, while -1 and 101 are rejected.
            if (newValue < 0 | newValue > 100)
            {
                throw new ArgumentOutOfRangeException(
                    "newValue",
                    newValue,
                    "The value has to >=0 and <=100!");
            }

            return newValue;
        }
    }
}
