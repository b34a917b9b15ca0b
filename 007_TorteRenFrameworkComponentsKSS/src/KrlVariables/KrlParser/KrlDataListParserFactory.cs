/*
 * Builds ANTLR lexers and parsers for the KRL variable grammar from strings, streams or embedded
 * resources. It then runs KrlVariableVisitor from a chosen start rule: array, scalar, value,
 * module data, system module data or a single declaration line. The value parsers return the
 * visitor result as a KrlValue, or null when the visitor returns something else. The data-list
 * parsers all give the visitor the one static Repo and return that same instance, so definitions
 * pile up across calls. Where no error strategy is given, BailErrorStrategy is used, which stops
 * parsing at the first syntax error by throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Antlr4.Runtime;
using TorteRen.AdsValueParserGenerator;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using JetBrains.Annotations;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
    internal static class KrlDataListParserFactory
    {
        /// <summary>
        /// Gives only a lexer with no parser, suited to the Tokens helper.
        /// </summary>
        public static KrlVariableLexer LexerForCode(string code)
        {
            return new KrlVariableLexer(new AntlrInputStream(code));
        }

        /// <summary>
        /// GetManifestResourceStream(Type, string) looks up the resource name within the namespace
        /// of the given type.
        /// </summary>
        public static KrlVariableLexer LexerForResource(Type type, string resourceName)
        {
            return new KrlVariableLexer(new AntlrInputStream(type.Assembly.GetManifestResourceStream(type, resourceName)));
        }

        public static KrlValue? ParseAdsArrayValue(string rawValue, KrlVariableDataInfo info)
        {
            // The error strategy is fixed to bail here. The info passed in guides how the visitor
            // builds the value.
            var krlAdsParser = CreateKrlDataListParser(rawValue, new BailErrorStrategy());
            return new KrlVariableVisitor(Repo, info).Visit(krlAdsParser.adsArray()) as KrlValue;
        }

        public static KrlValue? ParseAdsScalarValue(string rawValue, KrlVariableDataInfo info)
        {
            var krlAdsParser = CreateKrlDataListParser(rawValue, new BailErrorStrategy());
            return new KrlVariableVisitor(Repo, info).Visit(krlAdsParser.adsScalar()) as KrlValue;
        }

        public static KrlValue? ParseAdsValue(string rawValue, KrlVariableDataInfo variable, IAntlrErrorStrategy errorStrategy = null)
        {
            // A null strategy falls back to bailing on the first error.
            errorStrategy = errorStrategy ?? new BailErrorStrategy();
            var krlAdsParser = CreateKrlDataListParser(rawValue, errorStrategy);
            return new KrlVariableVisitor(Repo, variable).Visit(krlAdsParser.adsValue()) as KrlValue;
        }

        public static KrlDefinitionRepository ParseDataList(string rawValue, ModuleScope scope, IAntlrErrorStrategy errorStrategy = null)
        {
            errorStrategy = errorStrategy ?? new BailErrorStrategy();
            var parser = CreateKrlDataListParser(rawValue, errorStrategy);
            // The visitor's return value is not used, because the visitor itself stores the
            // definitions it finds in Repo.
            new KrlVariableVisitor(Repo, scope).Visit(parser.moduleData());
            return Repo;
        }

        /// <summary>
        /// Unlike the string overload, this one does not replace a null errorStrategy with a
        /// default.
        /// </summary>
        public static KrlDefinitionRepository ParseDataList([NotNull] Stream stream, ModuleScope scope, IAntlrErrorStrategy errorStrategy)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            var parser = CreateKrlDataListParser(stream, errorStrategy);
            new KrlVariableVisitor(Repo, scope).Visit(parser.moduleData());
            return Repo;
        }

        public static KrlDefinitionRepository ParseLine(string rawValue, ModuleScope scope, IAntlrErrorStrategy errorStrategy)
        {
            var krlAdsParser = CreateKrlDataListParser(rawValue, errorStrategy);
            var krlDefinition = new KrlVariableVisitor(Repo, scope).Visit(krlAdsParser.declarationLine());
            // Signals, type definitions and variables are added to Repo here. Unknown type
            // definitions are dropped, a null result leaves Repo as it is, and any other result
            // throws ArgumentOutOfRangeException.
            switch (krlDefinition)
            {
                case KrlSignalDeclaration signalDeclaration:
                    Repo.Add(signalDeclaration);
                    break;
                case KrlTypeDefinitionUnknown _:
                    break;
                case KrlTypeDefinition typeDefinition:
                    Repo.Add(typeDefinition);
                    break;
                case KrlVariableDeclaration variableDeclaration:
                    Repo.Add(variableDeclaration);
                    break;
                case null:
                    return Repo;
                default:
                    throw new ArgumentOutOfRangeException(nameof(krlDefinition));
            }
            return Repo;
        }

        public static KrlDefinitionRepository ParsePublicDataList(Stream stream, ModuleScope scope, IAntlrErrorStrategy errorStrategy)
        {
            var krlAdsParser = CreateKrlDataListParser(stream, errorStrategy);
            var krlDataListVisitor = new KrlVariableVisitor(Repo, scope);
            // The whole module is always parsed, but it is visited only when the scope is public
            // or the module is marked PUBLIC. Otherwise Repo is returned unchanged.
            var moduleDataContext = krlAdsParser.moduleData();
            if (scope.IsPublic || moduleDataContext?.PUBLIC() != null)
            {
                krlDataListVisitor.Visit(moduleDataContext);
            }

            return Repo;
        }

        public static KrlDefinitionRepository ParseSystemDataList(string data, ModuleScope scope, IAntlrErrorStrategy errorStrategy)
        {
            var krlAdsParser = CreateKrlDataListParser(data, errorStrategy);
            // Uses the system-module start rule, unlike the moduleData rule used by ParseDataList.
            new KrlVariableVisitor(Repo, scope).Visit(krlAdsParser.sysModuleData());
            return Repo;
        }

        public static KrlDefinitionRepository ParseSystemDataList(Stream stream, ModuleScope scope, IAntlrErrorStrategy errorStrategy)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            var krlAdsParser = CreateKrlDataListParser(stream, errorStrategy);
            new KrlVariableVisitor(Repo, scope).Visit(krlAdsParser.sysModuleData());
            return Repo;
        }

        public static List<string> Tokens(this KrlVariableLexer lexer)
        {
            var tokens = new List<string>();

            IToken token;
            // Reads tokens until EOF and skips whitespace. Tokens from rule names starting "T__"
            // are literal tokens, shown as their quoted text, and all others are shown by rule
            // name. Token types start at 1, so the lookup uses index Type-1.
            do
            {
                token = lexer.NextToken();

                if (token.Type == KrlVariableLexer.Eof)
                {
                    tokens.Add("EOF");
                }
                else if (token.Type != KrlVariableLexer.WS)
                {
                    tokens.Add(lexer.RuleNames[token.Type - 1].StartsWith("T__")
                        ? $"'{token.Text}'"
                        : lexer.RuleNames[token.Type - 1]);
                }
            } while (token.Type != KrlVariableLexer.Eof);

            return tokens;
        }
        private static KrlVariableParser CreateKrlDataListParser(string rawValue, IAntlrErrorStrategy errorStrategy)
        {
            return CreateParser(new AntlrInputStream(rawValue), errorStrategy);
        }

        private static KrlVariableParser CreateKrlDataListParser(Stream rawInputStream, IAntlrErrorStrategy errorStrategy)
        {
            return CreateParser(new AntlrInputStream(rawInputStream), errorStrategy);
        }

        /// <summary>
        /// Each call makes a new lexer and token stream, so parsers share no input state. The given
        /// strategy becomes the parser's error handler.
        /// </summary>
        private static KrlVariableParser CreateParser(ICharStream inputStream, IAntlrErrorStrategy errorStrategy)
        {
            var lexer = new KrlVariableLexer(inputStream);
            var commonTokenStream = new CommonTokenStream(lexer);
            return new KrlVariableParser(commonTokenStream) { ErrorHandler = errorStrategy };
        }

        /// <summary>
        /// One repository is shared by every Parse method and by the visitors they create. Nothing
        /// in this class clears it, so earlier results stay in it.
        /// </summary>
        public static KrlDefinitionRepository Repo { get; } = new KrlDefinitionRepository();
    }
}
