// Stand-in for the OPC UA server SDK (NormeTra.UaServer): reads method argument definitions out of InputArguments/OutputArguments values.
using System;
using System.Collections;
using System.Collections.Generic;
using NormeTra.UaBase;

namespace NormeTra.UaServer
{
    internal static class ArgumentDecoder
    {
        public static Argument[] ToArguments(object value, MessageContext context)
        {
            if (value is Argument[] arguments)
            {
                return arguments;
            }

            List<Argument> result = new List<Argument>();
            IEnumerable elements = value as IEnumerable;
            if (elements == null)
            {
                return Array.Empty<Argument>();
            }

            foreach (object element in elements)
            {
                switch (element)
                {
                    case Argument argument:
                        result.Add(argument);
                        break;
                    case ExtensionObject extension when extension.Body is Argument body:
                        result.Add(body);
                        break;
                    case ExtensionObject extension when extension.Body is byte[] bytes:
                        Argument decoded = new Argument();
                        using (BinaryDecoder decoder = new BinaryDecoder(bytes, context ?? MessageContext.GlobalContext))
                        {
                            decoded.Decode(decoder);
                        }
                        result.Add(decoded);
                        break;
                }
            }

            return result.ToArray();
        }
    }
}
