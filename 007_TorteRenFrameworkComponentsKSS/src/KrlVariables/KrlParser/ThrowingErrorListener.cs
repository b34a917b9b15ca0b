using System;
using Antlr4.Runtime;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    /// <inheritdoc />
    /// <summary>
    /// Use this listener for initial antlr parsing, so recognition exceptions are not silently discarded.
    /// </summary>
    internal class ThrowingErrorListener<TSymbol> : IAntlrErrorListener<TSymbol>
    {
        /// <summary>
        /// Throws on the first syntax error, reporting its line and column, so the parse is aborted
        /// instead of reporting and going on.
        /// </summary>
        public void SyntaxError(IRecognizer recognizer,
            TSymbol offendingSymbol,
            int line,
            int charPositionInLine,
            string msg,
            RecognitionException e)
        {
            throw new Exception($"line {line}:{charPositionInLine} {msg}");
        }
    }
}
