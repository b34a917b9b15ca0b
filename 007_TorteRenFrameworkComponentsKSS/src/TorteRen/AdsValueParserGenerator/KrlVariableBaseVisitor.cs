using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;

namespace TorteRen.AdsValueParserGenerator
{
    [System.CodeDom.Compiler.GeneratedCode("ANTLR", "4.6.6")]
    internal class KrlVariableBaseVisitor<Result> : AbstractParseTreeVisitor<Result>, IKrlVariableVisitor<Result>
    {
        public virtual Result VisitStructSimpleElement([NotNull] KrlVariableParser.StructSimpleElementContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructStringElement([NotNull] KrlVariableParser.StructStringElementContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitOneDimension([NotNull] KrlVariableParser.OneDimensionContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitThreeDimension([NotNull] KrlVariableParser.ThreeDimensionContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitTwoDimension([NotNull] KrlVariableParser.TwoDimensionContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitCallStackType([NotNull] KrlVariableParser.CallStackTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitFrameType([NotNull] KrlVariableParser.FrameTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitE6AxisType([NotNull] KrlVariableParser.E6AxisTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAxisType([NotNull] KrlVariableParser.AxisTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitE6PosType([NotNull] KrlVariableParser.E6PosTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitPosType([NotNull] KrlVariableParser.PosTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitE3AxisType([NotNull] KrlVariableParser.E3AxisTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitE3PosType([NotNull] KrlVariableParser.E3PosTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitPredefined([NotNull] KrlVariableParser.PredefinedContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitPrimitive([NotNull] KrlVariableParser.PrimitiveContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitCustom([NotNull] KrlVariableParser.CustomContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitIntLit([NotNull] KrlVariableParser.IntLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitCharLit([NotNull] KrlVariableParser.CharLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitEnumLit([NotNull] KrlVariableParser.EnumLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitBoolLit([NotNull] KrlVariableParser.BoolLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStrucLit([NotNull] KrlVariableParser.StrucLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitFloatLit([NotNull] KrlVariableParser.FloatLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitBoolType([NotNull] KrlVariableParser.BoolTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitCharType([NotNull] KrlVariableParser.CharTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitIntType([NotNull] KrlVariableParser.IntTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitRealType([NotNull] KrlVariableParser.RealTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitOtherArray([NotNull] KrlVariableParser.OtherArrayContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStringArray([NotNull] KrlVariableParser.StringArrayContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitThreeDimensionOpen([NotNull] KrlVariableParser.ThreeDimensionOpenContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitOneDimensionOpen([NotNull] KrlVariableParser.OneDimensionOpenContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitTwoDimensionOpen([NotNull] KrlVariableParser.TwoDimensionOpenContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitDummyForwardFunc([NotNull] KrlVariableParser.DummyForwardFuncContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitDummyForward([NotNull] KrlVariableParser.DummyForwardContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitInputSignalDecl([NotNull] KrlVariableParser.InputSignalDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAnalogInputSignalDecl([NotNull] KrlVariableParser.AnalogInputSignalDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitDisableSignalDecl([NotNull] KrlVariableParser.DisableSignalDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAnalogOutputSignalDecl([NotNull] KrlVariableParser.AnalogOutputSignalDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitOutputSignalDecl([NotNull] KrlVariableParser.OutputSignalDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitSimpleLit([NotNull] KrlVariableParser.SimpleLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStringLit([NotNull] KrlVariableParser.StringLitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAdsValue([NotNull] KrlVariableParser.AdsValueContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAdsArray([NotNull] KrlVariableParser.AdsArrayContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAdsScalar([NotNull] KrlVariableParser.AdsScalarContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitModuleData([NotNull] KrlVariableParser.ModuleDataContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitSysModuleData([NotNull] KrlVariableParser.SysModuleDataContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitDeclarationLine([NotNull] KrlVariableParser.DeclarationLineContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructureDefinition([NotNull] KrlVariableParser.StructureDefinitionContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitEnumDefinition([NotNull] KrlVariableParser.EnumDefinitionContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitEnumValue([NotNull] KrlVariableParser.EnumValueContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitSignalDeclaration([NotNull] KrlVariableParser.SignalDeclarationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitInput([NotNull] KrlVariableParser.InputContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitOutput([NotNull] KrlVariableParser.OutputContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAnalogInput([NotNull] KrlVariableParser.AnalogInputContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitAnalogOutput([NotNull] KrlVariableParser.AnalogOutputContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitArrayVariableDeclAndInit([NotNull] KrlVariableParser.ArrayVariableDeclAndInitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableDeclAndInit([NotNull] KrlVariableParser.VariableDeclAndInitContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableListDeclaration([NotNull] KrlVariableParser.VariableListDeclarationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableDeclList([NotNull] KrlVariableParser.VariableDeclListContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitArrayInitialization([NotNull] KrlVariableParser.ArrayInitializationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStringInitialization([NotNull] KrlVariableParser.StringInitializationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructElementDeclList([NotNull] KrlVariableParser.StructElementDeclListContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructFieldDecl([NotNull] KrlVariableParser.StructFieldDeclContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructLiteral([NotNull] KrlVariableParser.StructLiteralContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructTypeName([NotNull] KrlVariableParser.StructTypeNameContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructElementList([NotNull] KrlVariableParser.StructElementListContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructElement([NotNull] KrlVariableParser.StructElementContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableId([NotNull] KrlVariableParser.VariableIdContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableName([NotNull] KrlVariableParser.VariableNameContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitArrayVariableSuffix([NotNull] KrlVariableParser.ArrayVariableSuffixContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitArrayVariableOpenSuffix([NotNull] KrlVariableParser.ArrayVariableOpenSuffixContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitEnumElement([NotNull] KrlVariableParser.EnumElementContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitVariableType([NotNull] KrlVariableParser.VariableTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitPrimitiveType([NotNull] KrlVariableParser.PrimitiveTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitInternalStrucs([NotNull] KrlVariableParser.InternalStrucsContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitSimpleLiteral([NotNull] KrlVariableParser.SimpleLiteralContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitLiteral([NotNull] KrlVariableParser.LiteralContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitChannelDeclaration([NotNull] KrlVariableParser.ChannelDeclarationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitChannelName([NotNull] KrlVariableParser.ChannelNameContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitInterfaceName([NotNull] KrlVariableParser.InterfaceNameContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitStructureVariable([NotNull] KrlVariableParser.StructureVariableContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitForwardDeclaration([NotNull] KrlVariableParser.ForwardDeclarationContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitFunctionName([NotNull] KrlVariableParser.FunctionNameContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitParameterWithType([NotNull] KrlVariableParser.ParameterWithTypeContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitImportStatement([NotNull] KrlVariableParser.ImportStatementContext context)
        {
            return VisitChildren(context);
        }
        public virtual Result VisitErrorStatement([NotNull] KrlVariableParser.ErrorStatementContext context)
        {
            return VisitChildren(context);
        }
    }
} // namespace TorteRen.AdsValueParserGenerator
