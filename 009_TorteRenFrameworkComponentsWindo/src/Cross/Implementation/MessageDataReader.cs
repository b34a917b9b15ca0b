using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Abstractions;
using System.Linq;
using System.Xml.Linq;

namespace TorteRen.Framework.Components.Windows.KSS.Cross.Implementation
{
    /// <summary>
    /// Reads the stop and block reaction of the controller messages from the message data file, one
    /// element per message: &lt;Message Number="1234" StopReaction="RampStop" BlockReaction="BlockActiveCmd" /&gt;.
    /// </summary>
    internal static class MessageDataReader
    {
        public static IDictionary<int, Tuple<string, string>> GetMessagePropertiesFromFile(IFileInfo file)
        {
            var properties = new Dictionary<int, Tuple<string, string>>();
            if (file == null || !file.Exists)
            {
                return properties;
            }

            XDocument document;
            using (var stream = file.OpenRead())
            {
                document = XDocument.Load(stream);
            }

            foreach (var message in document.Descendants().Where(element => element.Attribute("Number") != null))
            {
                properties[int.Parse((string)message.Attribute("Number"), CultureInfo.InvariantCulture)] =
                    Tuple.Create((string)message.Attribute("StopReaction") ?? string.Empty, (string)message.Attribute("BlockReaction") ?? string.Empty);
            }

            return properties;
        }
    }
}
