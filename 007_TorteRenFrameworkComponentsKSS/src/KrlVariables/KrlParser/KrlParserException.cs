/*
 * Reports KRL parsing failures as an exception that carries a Failures code and, for a missing
 * type, the type definition, scope and type name involved. Callers pick a constructor by how much
 * context they have, and the read-only properties are set only in constructors.
 */
using System;
using System.Runtime.Serialization;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    [Serializable]
    public class KrlParserException : Exception
    {
        /// <summary>
        /// Builds the message from the code's enum text, so InputEmpty gives "Signature is invalid!
        /// InputEmpty".
        /// </summary>
        public KrlParserException(Failures failures)
            : base($"Signature is invalid! {failures}")
        {
            Failure = failures;
        }

        public KrlParserException(Failures failures, string message)
            : base(message)
        {
            Failure = failures;
        }

        /// <summary>
        /// Only this constructor fills MissingTypeDefinition, Scope and TypeName; the others leave
        /// them at their defaults.
        /// </summary>
        public KrlParserException(
            Failures failures,
            KrlTypeDefinition missingTypeDefinition,
            Scope scope,
            string typeName,
            string message)
            : base(message)
        {
            Failure = failures;
            MissingTypeDefinition = missingTypeDefinition;
            Scope = scope;
            TypeName = typeName;
        }

        public KrlParserException(Failures failures, string message, Exception ex)
            : base(message, ex)
        {
            Failure = failures;
        }

        /// <summary>
        /// Wraps an unforeseen inner exception and marks it with the None code.
        /// </summary>
        public KrlParserException(Exception ex)
            : base("Unexpected error parsing krl!", ex)
        {
            Failure = Failures.None;
        }

        protected KrlParserException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Failures Failure { get;  }

        public KrlTypeDefinition MissingTypeDefinition { get; }

        public Scope Scope { get; }

        public string TypeName { get; }

        /// <summary>
        /// Every member includes the 0x8000000 bit, so OR-ing codes keeps it: InputEmpty |
        /// ArrayInitializationIncomplete is 0x8000003.
        /// </summary>
        [Flags]
        public enum Failures
        {
            None = 0X8000000,
            InputEmpty = 0X8000001,
            ArrayInitializationIncomplete = 0X8000002,
            ArrayResultGreaterAsVariable = 0X8000004,
            UnknownFieldType = 0X8000010,
            Unexpected = 0X8000000
        }
    }
}
