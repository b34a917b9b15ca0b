/*
 * Turns an ANTLR parse tree of KRL data-list declarations, and of value strings read for one known
 * variable, into repository entries and KrlValue objects. The first constructor serves module
 * parsing: VisitModuleData or VisitSysModuleData hands each declaration line to
 * VisitDeclarationLine, which sends it to the struct, enum, variable or signal visitor and adds
 * the result to Repo. The second constructor serves value parsing through VisitAdsArray and
 * VisitAdsScalar, which read the variable field and so need that constructor. The visitors share
 * the mutable currentKrlTypeDefinition, which is set before literals are visited so that an
 * untyped struct literal or field value knows its target type. A comment line is carried forward
 * as the PreComment of the next declaration, and a line that fails is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Antlr4.Runtime;
using Antlr4.Runtime.Misc;
using TorteRen.AdsValueParserGenerator;
using TorteRen.Core.Trace;
using TorteRen.Framework.Components.KSS.KrlVariables.Converter;
using TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel;
using TorteRen.Framework.Implementation;
using Landalia.UaLandaliaRobotics;
using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser
{
	/// <summary>
	/// Every Visit method returns an IKrlDefinition: either a declaration or type definition for
	/// the repository, or a KrlValue for a literal.
	/// </summary>
	internal class KrlVariableVisitor : KrlVariableBaseVisitor<IKrlDefinition>
	{
		/// <summary>
		/// Module-parsing mode; variable stays null, so the ADS visitors cannot be used on this
		/// instance.
		/// </summary>
		public KrlVariableVisitor(KrlDefinitionRepository repo, ModuleScope scopeModule)
		{
			this.moduleScope = scopeModule;
			this.Repo = repo;
		}

		/// <summary>
		/// Value-parsing mode; seeding currentKrlTypeDefinition with the variable's type lets a
		/// struct literal without a type name resolve against that type in VisitStructLiteral.
		/// </summary>
		public KrlVariableVisitor(KrlDefinitionRepository repo, KrlVariableDataInfo variable)
		{
			this.variable = variable;
			this.currentKrlTypeDefinition = variable.TypeDefinition;
			this.Repo = repo;
		}

		public KrlDefinitionRepository Repo { get; }

		/// <summary>
		/// Builds one typed Variant from a flat list of literals read for an array variable. Each
		/// literal is tagged with its position, and the matching AddAdsElement overload places it
		/// into a pre-sized array of flatSize slots, so slots without a literal keep the element
		/// type's default value. Dimensions are cast to int first. For more than one dimension the
		/// flat array is wrapped in a Matrix that carries the dimensions.
		/// </summary>
		public override IKrlDefinition VisitAdsArray(KrlVariableParser.AdsArrayContext context)
		{
			KrlVariableParser.LiteralContext[] literals = context.literal();
			if (!this.variable.IsArray)
			{
				throw new InvalidOperationException("The variable " + this.variable.BrowseName + ":" + this.variable.TypeDefinition.Name + " is not an array!");
			}
			int[] dimensions = (from u in this.variable.Dimensions
			select (int)u).ToArray<int>();
			int flatSize = KrlTypeConversion.CalcFlatArraySize(dimensions);
			// Receiving more literals than the variable has slots is an error; receiving fewer is
			// allowed and is reported through isPartial below.
			if (literals.Length > flatSize)
			{
				throw new KrlParserException(KrlParserException.Failures.ArrayResultGreaterAsVariable, string.Format("The variable {0}:{1}[{2}] is has invalid dimensions for an array with {3} elements!", new object[]
				{
					this.variable.BrowseName,
					this.variable.TypeDefinition.Name,
					string.Join(",", from d in dimensions
					select d.ToString()),
					literals.Length
				}));
			}
			// Example: if flatSize is 6 and 4 literals arrive, the value is partial for a user
			// module but not partial for a system module, whose short lists are accepted as
			// complete.
			bool isPartial = literals.Length < flatSize && !this.variable.Scope.Module.IsSystem;
			BuiltInType buildInType = VisitorHelper.GetBuildInType(this.variable.TypeDefinition);
			TypeInfo typeInfo = new TypeInfo(buildInType, dimensions.Length);
			Array values;
			switch (buildInType)
			{
			case BuiltInType.Boolean:
				// This is the indexed Select overload, so AdsArrayElement receives each literal's
				// zero-based position and stores it as its ArrayIndex.
				values = literals.Select(this.AdsArrayElement).Aggregate(new bool[flatSize], VisitorHelper.AddAdsElement<bool>);
				break;
			case BuiltInType.Int32:
				values = literals.Select(this.AdsArrayElement).Aggregate(new int[flatSize], VisitorHelper.AddAdsElement<int>);
				break;
			case BuiltInType.Float:
				values = literals.Select(this.AdsArrayElement).Aggregate(new float[flatSize], VisitorHelper.AddAdsElement);
				break;
			case BuiltInType.Double:
				values = literals.Select(this.AdsArrayElement).Aggregate(new double[flatSize], VisitorHelper.AddAdsElement);
				break;
			case BuiltInType.String:
				values = literals.Select(this.AdsArrayElement).Aggregate(new string[flatSize], VisitorHelper.AddAdsElement<string>);
				break;
			case BuiltInType.ExtensionObject:
				values = literals.Select(this.AdsArrayElement).Aggregate(new ExtensionObject[flatSize], VisitorHelper.AddAdsElement<ExtensionObject>);
				break;
			case BuiltInType.Enumeration:
			{
				// Enum slots are pre-filled with -1, so a slot with no literal differs from
				// ordinal 0, which VisitEnumDefinition gives to its "Unknown" entry.
				int[] ordinals = Enumerable.Repeat(-1, flatSize).ToArray();
				// The enum overload of AddAdsElement also receives the variable's type definition,
				// unlike the other element types.
				values = literals.Select(this.AdsArrayElement).Aggregate(ordinals, (int[] intArray, KrlValue value) => VisitorHelper.AddAdsElement(intArray, value, this.variable.TypeDefinition));
				break;
			}
			default:
				throw new ArgumentOutOfRangeException();
			}
			// Zero or one dimension stays a plain array; for example, dimensions [2,3] are wrapped
			// as a Matrix with those dimensions.
			if (dimensions.Length <= 1)
			{
				return new KrlValue(new Variant(values, typeInfo), isPartial);
			}
			return new KrlValue(new Variant(new Matrix(values, buildInType, dimensions), typeInfo), isPartial);
		}

		/// <summary>
		/// A single ADS value holds exactly one literal: a simple literal or a string literal. Any
		/// other alternative throws.
		/// </summary>
		public override IKrlDefinition VisitAdsScalar(KrlVariableParser.AdsScalarContext context)
		{
			KrlVariableParser.LiteralContext literal = context.literal();
			KrlVariableParser.SimpleLitContext simpleLitContext = literal as KrlVariableParser.SimpleLitContext;
			IKrlDefinition result;
			if (simpleLitContext == null)
			{
				KrlVariableParser.StringLitContext stringLitContext = literal as KrlVariableParser.StringLitContext;
				if (stringLitContext == null)
				{
					throw new ArgumentOutOfRangeException();
				}
				result = this.VisitStringLit(stringLitContext);
			}
			else
			{
				// VisitSimpleLit is not overridden in this class, so the generated base visitor
				// handles this branch.
				result = this.VisitSimpleLit(simpleLitContext);
			}
			return result;
		}

		public override IKrlDefinition VisitBoolLit(KrlVariableParser.BoolLitContext context)
		{
			// The literal is true whenever no FALSE token is present.
			return new KrlValue(context.FALSE() == null);
		}

		public override IKrlDefinition VisitCharLit(KrlVariableParser.CharLitContext context)
		{
			// The escaped character literal is unescaped and stored as text with the flag false,
			// the same way string literals are stored.
			return new KrlValue(KrlStringConverter.UnEscape(context.CHARACTER_LITERAL().GetText()), false);
		}

		/// <summary>
		/// Returns an enum type that the repository already knows for this name and scope
		/// unchanged. Otherwise it builds a new one with "Unknown" at ordinal 0 and the declared
		/// members numbered from 1 in source order. Example: members red, green give Unknown=0,
		/// red=1, green=2.
		/// </summary>
		public override IKrlDefinition VisitEnumDefinition(KrlVariableParser.EnumDefinitionContext context)
		{
			Scope scope = new Scope
			{
				Module = this.moduleScope,
				IsGlobal = (context.GLOBAL() != null)
			};
			string enumName = context.variableId().GetText();
			KrlTypeDefinition variableType = this.Repo.GetVariableType(enumName, scope);
			if (!variableType.IsUnknown)
			{
				return variableType;
			}
			KrlTypeDefinitionEnum krlTypeDefinitionEnum = new KrlTypeDefinitionEnum(enumName, scope);
			KrlVariableParser.EnumValueContext[] enumValues = context.enumValue();
			krlTypeDefinitionEnum.EnumeratedData.Add("Unknown", 0);
			for (int i = 0; i < enumValues.Length; i++)
			{
				KrlVariableParser.EnumValueContext enumValueContext = enumValues[i];
				// A member uses its variableId text when there is one, and otherwise the whole
				// text of the element.
				string key = (enumValueContext.variableId() != null) ? enumValueContext.variableId().GetText() : enumValueContext.GetText();
				krlTypeDefinitionEnum.EnumeratedData.Add(key, i + 1);
			}
			// The trailing line comment loses its leading ';', spaces and tabs; TrimEnd with an
			// empty array trims trailing white space.
			krlTypeDefinitionEnum.Comment = context.LINE_COMMENT()?.GetText().TrimStart(new char[]
			{
				';',
				' ',
				'\t'
			}).TrimEnd(Array.Empty<char>());
			return krlTypeDefinitionEnum;
		}

		public override IKrlDefinition VisitEnumLit(KrlVariableParser.EnumLitContext context)
		{
			// Only the member name is stored, with the flag true, where string literals pass
			// false; VisitVariableDeclAndInit tests IsEnum on such values and turns the name into
			// the declared enum's value.
			return new KrlValue(context.enumElement().variableId().GetText(), true);
		}

		public override IKrlDefinition VisitFloatLit(KrlVariableParser.FloatLitContext context)
		{
			// The invariant culture makes '.' the decimal separator whatever the machine's locale.
			return new KrlValue(float.Parse(context.FLOATLITERAL().GetText(), NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat));
		}

		public override IKrlDefinition VisitIntLit(KrlVariableParser.IntLitContext context)
		{
			// Integer and bit-string literals share the INTLITERAL token. A literal longer than 35
			// characters that starts with 'B becomes a byte array. Every other literal, including
			// a 'B literal of up to 35 characters, goes through ToIntegerValue.
			string literalText = context.INTLITERAL().GetText();
			if (literalText.Length <= 35 || !literalText.StartsWith("'B"))
			{
				return new KrlValue(KrlTypeConversion.ToIntegerValue(literalText));
			}
			return new KrlValue(KrlStringConverter.ConvertBitStringToByteArray(literalText));
		}

		/// <summary>
		/// Records the module name and public flag in the shared moduleScope, then processes every
		/// declaration line in order. The returned comment of each line is passed into the next
		/// call. Results go into Repo, so this returns null.
		/// </summary>
		public override IKrlDefinition VisitModuleData(KrlVariableParser.ModuleDataContext context)
		{
			this.moduleScope.ModuleName = context.IDENTIFIER().GetText();
			this.moduleScope.IsPublic = (context.PUBLIC() != null);
			string singleLineComment = null;
			foreach (KrlVariableParser.DeclarationLineContext declarationLineContext in context.declarationLine())
			{
				try
				{
					// The comment returned here becomes the pending comment for the following
					// line.
					singleLineComment = this.VisitDeclarationLine(declarationLineContext, singleLineComment);
				}
				catch (InvalidOperationException ex)
				{
					// InvalidOperationException is an expected failure, such as an array without
					// array dimensions or an invalid signal range, so it is logged as a warning;
					// any other exception is logged as an error with its stack.
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("Cannot interpret line L:{0} C:{1} \"{2}\" in module {3}! {4}", new object[]
					{
						declarationLineContext.Start.Line,
						declarationLineContext.Start.Column,
						declarationLineContext.GetText(),
						this.moduleScope.ModulePath,
						ex.Message
					}), Array.Empty<object>());
				}
				catch (Exception ex)
				{
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, string.Format("Cannot interpret line L:{0} C:{1} \"{2}\" in module {3}", new object[]
					{
						declarationLineContext.Start.Line,
						declarationLineContext.Start.Column,
						declarationLineContext.GetText(),
						this.moduleScope.ModulePath
					}), Array.Empty<object>());
				}
			}
			return null;
		}

		/// <summary>
		/// Declares a non-CHAR array. It sets currentKrlTypeDefinition first so that struct
		/// literals in the initializers resolve against the element type. A name already in the
		/// repository for this scope is returned without building anything new.
		/// </summary>
		public override IKrlDefinition VisitOtherArray(KrlVariableParser.OtherArrayContext context)
		{
			Scope scope = new Scope
			{
				Module = this.moduleScope,
				IsGlobal = (context.GLOBAL() != null)
			};
			this.currentKrlTypeDefinition = this.GetVariableType(context.variableType(), scope);
			int[] arrayDimensions = VisitorHelper.GetArrayDimensions(context.arrayVariableSuffix());
			// The repository key is the name plus the suffix built from the dimensions, so lookups
			// must use the same combined form.
			string variableName = context.variableId().GetText() + VisitorHelper.ArraySuffix(arrayDimensions);
			KrlVariableDeclaration variable = this.Repo.GetVariable(variableName, scope);
			if (variable != null)
			{
				return variable;
			}
			// Returns null when there are no initializers or when the element type cannot be
			// initialized as an array.
			Variant? variant = this.CreateArrayInitialization(this.currentKrlTypeDefinition, arrayDimensions.ToArray<int>(), context.arrayInitialization());
			// A one-dimensional BOOL array of more than 64 elements with no initializer is stored
			// as a single ByteString scalar instead. Example: a BOOL array of 128 without
			// initializer gets ByteStringType and empty dimensions.
			if (!variant.HasValue && arrayDimensions.Length == 1 && arrayDimensions[0] > 64)
			{
				GenericSimpleDataType genericSimpleDataType = this.currentKrlTypeDefinition.GenericDataType as GenericSimpleDataType;
				if (genericSimpleDataType != null && genericSimpleDataType.BuiltInType == BuiltInType.Boolean)
				{
					this.currentKrlTypeDefinition = KrlTypeDefinitionSimple.ByteStringType;
					arrayDimensions = Array.Empty<int>();
				}
			}
			KrlVariableDeclaration result = new KrlVariableDeclaration(variableName, scope)
			{
				IsConst = (context.CONST() != null),
				TypeDefinition = this.currentKrlTypeDefinition,
				ArrayDimensions = arrayDimensions,
				StringLength = 0,
				InitialValue = variant,
				Comment = context.LINE_COMMENT()?.GetText().TrimStart(new char[]
				{
					';',
					' ',
					'\t'
				}).TrimEnd(Array.Empty<char>())
			};
			// Cleared so that a later declaration cannot pick up this element type when it visits
			// its literals.
			this.currentKrlTypeDefinition = null;
			return result;
		}

		/// <summary>
		/// Maps the five signal declaration alternatives to KrlSignalDeclaration objects. A digital
		/// range (with TO) becomes an IntType signal of end - start + 1 bits. A single digital bit
		/// becomes BoolType. A disabled signal gets BoolType with start and length 0. An analog
		/// signal gets RealType. Example: start 10 and end 17 give Length 8 and IntType.
		/// </summary>
		public override IKrlDefinition VisitSignalDeclaration(KrlVariableParser.SignalDeclarationContext ctx)
		{
			KrlVariableParser.AnalogInputSignalDeclContext analogInputSignalDeclContext = ctx as KrlVariableParser.AnalogInputSignalDeclContext;
			KrlSignalDeclaration result;
			if (analogInputSignalDeclContext == null)
			{
				KrlVariableParser.AnalogOutputSignalDeclContext analogOutputSignalDeclContext = ctx as KrlVariableParser.AnalogOutputSignalDeclContext;
				if (analogOutputSignalDeclContext == null)
				{
					KrlVariableParser.InputSignalDeclContext inputSignalDeclContext = ctx as KrlVariableParser.InputSignalDeclContext;
					if (inputSignalDeclContext == null)
					{
						KrlVariableParser.DisableSignalDeclContext disableSignalDeclContext = ctx as KrlVariableParser.DisableSignalDeclContext;
						if (disableSignalDeclContext == null)
						{
							KrlVariableParser.OutputSignalDeclContext outputSignalDeclContext = ctx as KrlVariableParser.OutputSignalDeclContext;
							if (outputSignalDeclContext == null)
							{
								throw new ArgumentOutOfRangeException("ctx");
							}
							// outputs[0] holds the start index; outputs[1] exists only when the TO
							// keyword is present.
							KrlVariableParser.OutputContext[] outputs = outputSignalDeclContext.output();
							KrlSignalDeclaration krlSignalDeclaration = new KrlSignalDeclaration(outputSignalDeclContext.variableId().GetText(), new Scope
							{
								Module = this.moduleScope,
								IsGlobal = (outputSignalDeclContext.GLOBAL() != null)
							})
							{
								Name = outputSignalDeclContext.variableId().GetText(),
								IsInput = false,
								StartIndex = (uint)KrlTypeConversion.ToIntegerValue(outputs[0].INTLITERAL().GetText()),
								Comment = outputSignalDeclContext.LINE_COMMENT()?.GetText().TrimStart(new char[]
								{
									';',
									' ',
									'\t'
								}).TrimEnd(Array.Empty<char>()),
								Scope = new Scope
								{
									Module = this.moduleScope,
									IsGlobal = (outputSignalDeclContext.GLOBAL() != null)
								}
							};
							if (outputSignalDeclContext.TO() != null)
							{
								uint endIndex = (uint)KrlTypeConversion.ToIntegerValue(outputs[1].INTLITERAL().GetText());
								// An end below the start throws InvalidOperationException, which
								// VisitDeclarationLine catches and logs as a warning, dropping the
								// line.
								if (endIndex < krlSignalDeclaration.StartIndex)
								{
									throw new InvalidOperationException("The signal declaration " + ctx.GetText() + " is invalid!");
								}
								// The range is inclusive at both ends, hence the + 1.
								krlSignalDeclaration.Length = endIndex - krlSignalDeclaration.StartIndex + 1U;
								krlSignalDeclaration.TypeDefinition = KrlTypeDefinitionSimple.IntType;
							}
							else
							{
								krlSignalDeclaration.TypeDefinition = KrlTypeDefinitionSimple.BoolType;
							}
							result = krlSignalDeclaration;
						}
						else
						{
							result = new KrlSignalDeclaration(disableSignalDeclContext.variableId().GetText(), new Scope
							{
								Module = this.moduleScope,
								IsGlobal = (disableSignalDeclContext.GLOBAL() != null)
							})
							{
								Name = disableSignalDeclContext.variableId().GetText(),
								IsInput = false,
								IsDisabled = true,
								StartIndex = 0U,
								Length = 0U,
								Comment = disableSignalDeclContext.LINE_COMMENT()?.GetText().TrimStart(new char[]
								{
									';',
									' ',
									'\t'
								}).TrimEnd(Array.Empty<char>()),
								Scope = new Scope
								{
									Module = this.moduleScope,
									IsGlobal = (disableSignalDeclContext.GLOBAL() != null)
								},
								TypeDefinition = KrlTypeDefinitionSimple.BoolType
							};
						}
					}
					else
					{
						KrlVariableParser.InputContext[] inputs = inputSignalDeclContext.input();
						KrlSignalDeclaration inputSignalDeclaration = new KrlSignalDeclaration(inputSignalDeclContext.variableId().GetText(), new Scope
						{
							Module = this.moduleScope,
							IsGlobal = (inputSignalDeclContext.GLOBAL() != null)
						})
						{
							IsInput = true,
							StartIndex = (uint)KrlTypeConversion.ToIntegerValue(inputs[0].INTLITERAL().GetText()),
							Comment = inputSignalDeclContext.LINE_COMMENT()?.GetText().TrimStart(new char[]
							{
								';',
								' ',
								'\t'
							}).TrimEnd(Array.Empty<char>())
						};
						result = inputSignalDeclaration;
						if (inputSignalDeclContext.TO() != null)
						{
							// The same inclusive-range rule as for outputs: start 0 and end 7 give
							// Length 8.
							uint endIndex = (uint)KrlTypeConversion.ToIntegerValue(inputs[1].INTLITERAL().GetText());
							if (endIndex < inputSignalDeclaration.StartIndex)
							{
								throw new InvalidOperationException("The signal declaration " + ctx.GetText() + " is invalid!");
							}
							inputSignalDeclaration.Length = endIndex - inputSignalDeclaration.StartIndex + 1U;
							inputSignalDeclaration.TypeDefinition = KrlTypeDefinitionSimple.IntType;
						}
						else
						{
							inputSignalDeclaration.TypeDefinition = KrlTypeDefinitionSimple.BoolType;
						}
					}
				}
				else
				{
					result = new KrlSignalDeclaration(analogOutputSignalDeclContext.variableId().GetText(), new Scope
					{
						Module = this.moduleScope,
						IsGlobal = (analogOutputSignalDeclContext.GLOBAL() != null)
					})
					{
						IsInput = false,
						StartIndex = (uint)KrlTypeConversion.ToIntegerValue(analogOutputSignalDeclContext.analogOutput().INTLITERAL().GetText()),
						TypeDefinition = KrlTypeDefinitionSimple.RealType,
						Comment = analogOutputSignalDeclContext.LINE_COMMENT()?.GetText().TrimStart(new char[]
						{
							';',
							' ',
							'\t'
						}).TrimEnd(Array.Empty<char>())
					};
				}
			}
			else
			{
				result = new KrlSignalDeclaration(analogInputSignalDeclContext.variableId().GetText(), new Scope
				{
					Module = this.moduleScope,
					IsGlobal = (analogInputSignalDeclContext.GLOBAL() != null)
				})
				{
					IsInput = true,
					StartIndex = (uint)KrlTypeConversion.ToIntegerValue(analogInputSignalDeclContext.analogInput().INTLITERAL().GetText()),
					TypeDefinition = KrlTypeDefinitionSimple.RealType,
					Comment = analogInputSignalDeclContext.LINE_COMMENT()?.GetText().TrimStart(new char[]
					{
						';',
						' ',
						'\t'
					}).TrimEnd(Array.Empty<char>())
				};
			}
			return result;
		}

		/// <summary>
		/// Dispatches on the labeled alternative of a simple literal. A struct literal is visited
		/// through its inner structLiteral and so depends on currentKrlTypeDefinition; an
		/// unrecognized alternative throws.
		/// </summary>
		public override IKrlDefinition VisitSimpleLiteral(KrlVariableParser.SimpleLiteralContext context)
		{
			KrlVariableParser.BoolLitContext boolLitContext = context as KrlVariableParser.BoolLitContext;
			IKrlDefinition result;
			if (boolLitContext == null)
			{
				KrlVariableParser.CharLitContext charLitContext = context as KrlVariableParser.CharLitContext;
				if (charLitContext == null)
				{
					KrlVariableParser.EnumLitContext enumLitContext = context as KrlVariableParser.EnumLitContext;
					if (enumLitContext == null)
					{
						KrlVariableParser.FloatLitContext floatLitContext = context as KrlVariableParser.FloatLitContext;
						if (floatLitContext == null)
						{
							KrlVariableParser.IntLitContext intLitContext = context as KrlVariableParser.IntLitContext;
							if (intLitContext == null)
							{
								KrlVariableParser.StrucLitContext strucLitContext = context as KrlVariableParser.StrucLitContext;
								if (strucLitContext == null)
								{
									throw new ArgumentOutOfRangeException("context");
								}
								result = this.VisitStructLiteral(strucLitContext.structLiteral());
							}
							else
							{
								result = this.VisitIntLit(intLitContext);
							}
						}
						else
						{
							result = this.VisitFloatLit(floatLitContext);
						}
					}
					else
					{
						result = this.VisitEnumLit(enumLitContext);
					}
				}
				else
				{
					result = this.VisitCharLit(charLitContext);
				}
			}
			else
			{
				result = this.VisitBoolLit(boolLitContext);
			}
			return result;
		}

		/// <summary>
		/// Declares a CHAR array, where the last dimension is the string length and any earlier
		/// dimensions are array dimensions. Example: [3,20] gives ArrayDimensions [3] and
		/// StringLength 20, while [20] gives no array dimensions and StringLength 20. Existing
		/// repository entries are returned unchanged.
		/// </summary>
		public override IKrlDefinition VisitStringArray(KrlVariableParser.StringArrayContext context)
		{
			Scope scope = new Scope
			{
				Module = this.moduleScope,
				IsGlobal = (context.GLOBAL() != null)
			};
			int[] arrayDimensions = VisitorHelper.GetArrayDimensions(context.arrayVariableSuffix());
			string variableName = context.variableId().GetText() + VisitorHelper.ArraySuffix(arrayDimensions);
			KrlVariableDeclaration variable = this.Repo.GetVariable(variableName, scope);
			if (variable != null)
			{
				return variable;
			}
			// The initializer is built with only the array dimensions, without the string length.
			int[] dim = (arrayDimensions.Length > 1) ? arrayDimensions.Take(arrayDimensions.Length - 1).ToArray() : Array.Empty<int>();
			Variant? initialValue = VisitorHelper.CreateArrayInitialization(dim, context.stringInitialization());
			return new KrlVariableDeclaration(variableName, scope)
			{
				IsConst = (context.CONST() != null),
				TypeDefinition = KrlTypeDefinitionSimple.CharType,
				ArrayDimensions = dim,
				StringLength = arrayDimensions[arrayDimensions.Length - 1],
				InitialValue = initialValue,
				Comment = context.LINE_COMMENT()?.GetText().TrimStart(new char[]
				{
					';',
					' ',
					'\t'
				}).TrimEnd(Array.Empty<char>())
			};
		}

		/// <summary>
		/// Uses the regular string token when present and otherwise the character literal, then
		/// unescapes it.
		/// </summary>
		public override IKrlDefinition VisitStringInitialization(KrlVariableParser.StringInitializationContext context)
		{
			string literalText = context.REGULAR_STRING()?.GetText();
			if (literalText == null)
			{
				literalText = context.CHARACTER_LITERAL()?.GetText();
			}
			return new KrlValue(KrlStringConverter.UnEscape(literalText), false);
		}

		public override IKrlDefinition VisitStringLit(KrlVariableParser.StringLitContext context)
		{
			return new KrlValue(KrlStringConverter.UnEscape(context.REGULAR_STRING().GetText()), false);
		}

		/// <summary>
		/// Builds a struct value. The type name comes from the literal's own type prefix, or else
		/// from currentKrlTypeDefinition. The upper-cased name selects a fixed encodeable type for
		/// the known names listed here; every other name becomes a generic ComplexObject built from
		/// the type definition. Field visits overwrite currentKrlTypeDefinition, so the method
		/// saves it at the start and restores it before returning.
		/// </summary>
		public override IKrlDefinition VisitStructLiteral(KrlVariableParser.StructLiteralContext context)
		{
			KrlTypeDefinition krlTypeDefinition = this.currentKrlTypeDefinition;
			KrlVariableParser.StructElementListContext structElementListContext = context.structElementList();
			KrlVariableParser.StructElementContext[] structElements = (structElementListContext != null) ? structElementListContext.structElement() : Array.Empty<KrlVariableParser.StructElementContext>();
			string typeName;
			if (context.structTypeName() == null)
			{
				typeName = krlTypeDefinition.Name;
			}
			else
			{
				// An internal struct name is preferred over a plain identifier when the grammar
				// matched one.
				typeName = (context.structTypeName().internalStrucs()?.GetText() ?? context.structTypeName().IDENTIFIER().GetText());
			}
			KrlValue result;
			// The match ignores case, so a type name of "frame" also selects ThreeDFrame.
			switch (typeName.ToUpperInvariant())
			{
			case "FRA":
				result = this.CreateKrlStructValue<RationalNumber>(structElements, new RationalNumber(), StructHelper.Fill);
				break;
			case "FRAME":
				result = this.CreateKrlStructValue<ThreeDFrame>(structElements, new ThreeDFrame(), StructHelper.Fill);
				break;
			case "POS":
				result = this.CreateKrlStructValue<Pos>(structElements, new Pos(), StructHelper.Fill);
				break;
			case "E3POS":
				result = this.CreateKrlStructValue<E3Pos>(structElements, new E3Pos(), StructHelper.Fill);
				break;
			case "E6POS":
				result = this.CreateKrlStructValue<E6Pos>(structElements, new E6Pos(), StructHelper.Fill);
				break;
			case "AXIS":
				result = this.CreateKrlStructValue<KrlAxis>(structElements, new KrlAxis(), StructHelper.Fill);
				break;
			case "E3AXIS":
				result = this.CreateKrlStructValue<E3Axis>(structElements, new E3Axis(), StructHelper.Fill);
				break;
			case "E6AXIS":
				result = this.CreateKrlStructValue<E6Axis>(structElements, new E6Axis(), StructHelper.Fill);
				break;
			case "CALL_STACK":
				result = this.CreateKrlStructValue<CallStack>(structElements, new CallStack(), StructHelper.Fill);
				break;
			case "INERTIA":
				result = this.CreateKrlStructValue<ThreeDVector>(structElements, new ThreeDVector(), StructHelper.Fill);
				break;
			case "LOAD":
				result = this.CreateKrlStructValue<LoadData>(structElements, new LoadData(), StructHelper.Fill);
				break;
			case "PRO_IP":
				result = this.CreateKrlStructValue<ProIP>(structElements, new ProIP(), StructHelper.Fill);
				break;
			case "PROG_INFO":
				result = this.CreateKrlStructValue<ProgInfo>(structElements, new ProgInfo(), StructHelper.Fill);
				break;
			default:
				// This fallback uses krlTypeDefinition, so for an unlisted type named only in the
				// literal the fields are still resolved against the type in effect before the
				// literal.
				result = this.CreateKrlStructValue(structElements, krlTypeDefinition);
				break;
			}
			// Restores the outer type so that sibling fields or array elements after this literal
			// see the same type as before.
			this.currentKrlTypeDefinition = krlTypeDefinition;
			return result;
		}

		public override IKrlDefinition VisitStructStringElement(KrlVariableParser.StructStringElementContext context)
		{
			// Same choice of token as VisitStringInitialization: the regular string first, then
			// the character literal.
			string literalText = context.REGULAR_STRING()?.GetText();
			if (literalText == null)
			{
				literalText = context.CHARACTER_LITERAL()?.GetText();
			}
			return new KrlValue(KrlStringConverter.UnEscape(literalText), false);
		}

		/// <summary>
		/// Builds a struct type definition. Each element line is resolved in the new struct's
		/// scope, and an unresolved type throws UnknownFieldType, which VisitDeclarationLine turns
		/// into a missing-type entry. Every field is added as a scalar with the element line's
		/// generic type. String fields also record their declared length in FieldLength, or 0
		/// without a length.
		/// </summary>
		public override IKrlDefinition VisitStructureDefinition(KrlVariableParser.StructureDefinitionContext context)
		{
			Scope scope = new Scope
			{
				Module = this.moduleScope,
				IsGlobal = (context.GLOBAL() != null)
			};
			string structName = context.variableId().GetText();
			KrlTypeDefinitionStruc krlTypeDefinitionStruc = new KrlTypeDefinitionStruc(structName, scope);
			foreach (KrlVariableParser.StructElementDeclListContext structElementDeclListContext in context.structElementDeclList())
			{
				KrlTypeDefinition variableType = this.GetVariableType(structElementDeclListContext.variableType(), krlTypeDefinitionStruc.Scope);
				if (variableType is KrlTypeDefinitionUnknown)
				{
					throw new KrlParserException(KrlParserException.Failures.UnknownFieldType, variableType, scope, structName, string.Format("Unknown structure element type {0} in struct {1} {2}!", variableType.Name, structName, scope.Module));
				}
				KrlTypeDefinitionStruc nestedStruct = variableType as KrlTypeDefinitionStruc;
				if (nestedStruct != null)
				{
					// String lengths of a nested struct are copied up. A key without a dot gets
					// the nested type's name as prefix, so field NAME of struct INNER becomes
					// "INNER.NAME"; a key that already has a dot is copied as is.
					foreach (KeyValuePair<string, uint> keyValuePair in nestedStruct.FieldLength)
					{
						string key = keyValuePair.Key.Contains('.') ? keyValuePair.Key : (nestedStruct.Name + "." + keyValuePair.Key);
						if (krlTypeDefinitionStruc.FieldLength.ContainsKey(key))
						{
							// On the first key that is already present, the loop ends, so the
							// remaining entries of that nested struct are not copied either.
							break;
						}
						krlTypeDefinitionStruc.FieldLength[key] = keyValuePair.Value;
					}
				}
				KrlTypeDefinitionSimple krlTypeDefinitionSimple = variableType as KrlTypeDefinitionSimple;
				// Only a simple type whose built-in type is String counts as a string field for
				// FieldLength.
				bool isString = variableType is KrlTypeDefinitionSimple && krlTypeDefinitionSimple.SimpleDataType.BuiltInType == BuiltInType.String;
				foreach (KrlVariableParser.StructFieldDeclContext structFieldDeclContext in structElementDeclListContext.structFieldDecl())
				{
					GenericStructureDataTypeField genericStructureDataTypeField = new GenericStructureDataTypeField
					{
						Name = structFieldDeclContext.variableId().GetText(),
						TypeDescription = variableType.GenericDataType,
						ValueRank = ValueRanks.Scalar
					};
					if (isString)
					{
						if (structFieldDeclContext.INTLITERAL() != null)
						{
							// The INTLITERAL on a string field is its declared length.
							uint value = (uint)KrlTypeConversion.ToIntegerValue(structFieldDeclContext.INTLITERAL().GetText());
							krlTypeDefinitionStruc.FieldLength[genericStructureDataTypeField.Name] = value;
						}
						else
						{
							krlTypeDefinitionStruc.FieldLength[genericStructureDataTypeField.Name] = 0U;
						}
					}
					krlTypeDefinitionStruc.StructureData.Add(genericStructureDataTypeField);
				}
			}
			krlTypeDefinitionStruc.Comment = context.LINE_COMMENT()?.GetText().TrimStart(new char[]
			{
				';',
				' ',
				'\t'
			}).TrimEnd(Array.Empty<char>());
			return krlTypeDefinitionStruc;
		}

		/// <summary>
		/// System-module counterpart of VisitModuleData. The name comes from whichever OPERATE
		/// token matched and IsPublic is not set. Every exception is logged as an error with the
		/// module name rather than the path.
		/// </summary>
		public override IKrlDefinition VisitSysModuleData(KrlVariableParser.SysModuleDataContext context)
		{
			this.moduleScope.ModuleName = (context.OPERATE() ?? context.OPERATE2()).GetText();
			string singleLineComment = null;
			foreach (KrlVariableParser.DeclarationLineContext declarationLineContext in context.declarationLine())
			{
				try
				{
					singleLineComment = this.VisitDeclarationLine(declarationLineContext, singleLineComment);
				}
				catch (Exception ex)
				{
					LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Error(ex, string.Format("Cannot interpret line L:{0} C:{1} \"{2}\" in module {3}", new object[]
					{
						declarationLineContext.Start.Line,
						declarationLineContext.Start.Column,
						declarationLineContext.GetText(),
						this.moduleScope.ModuleName
					}), Array.Empty<object>());
				}
			}
			return null;
		}

		/// <summary>
		/// Declares a scalar with an initial value. The declared type goes into
		/// currentKrlTypeDefinition before the literal is visited, so a struct literal without a
		/// type name takes it. A name already in the repository for this scope is returned as is.
		/// </summary>
		public override IKrlDefinition VisitVariableDeclAndInit(KrlVariableParser.VariableDeclAndInitContext context)
		{
			Scope scope = new Scope
			{
				Module = this.moduleScope,
				IsGlobal = (context.GLOBAL() != null)
			};
			this.currentKrlTypeDefinition = this.GetVariableType(context.variableType(), scope);
			string variableName = context.variableId().GetText();
			KrlVariableDeclaration variable = this.Repo.GetVariable(variableName, scope);
			if (variable != null)
			{
				return variable;
			}
			KrlValue krlValue = (KrlValue)this.VisitSimpleLiteral(context.simpleLiteral());
			Variant? variant = krlValue.Value;
			// An enum literal holds only the member name, which ConvertEnum resolves against the
			// declared type into the stored value.
			if (krlValue.IsEnum)
			{
				Variant? enumName = krlValue.Value;
				if (enumName != null)
				{
					variant = EnumConversion.ConvertEnum(this.currentKrlTypeDefinition, enumName.Value.ToString());
				}
			}
			KrlVariableDeclaration result = new KrlVariableDeclaration(variableName, scope)
			{
				IsConst = (context.CONST() != null),
				TypeDefinition = this.currentKrlTypeDefinition,
				ArrayDimensions = Array.Empty<int>(),
				StringLength = 0,
				InitialValue = variant,
				Comment = context.LINE_COMMENT()?.GetText().TrimStart(new char[]
				{
					';',
					' ',
					'\t'
				}).TrimEnd(Array.Empty<char>())
			};
			// Cleared so that the next declaration starts without a stale type.
			this.currentKrlTypeDefinition = null;
			return result;
		}

		/// <summary>
		/// Used through the indexed Select in VisitAdsArray; i is the literal's zero-based position
		/// in the ADS list and becomes a one-element ArrayIndex.
		/// </summary>
		private KrlValue AdsArrayElement(KrlVariableParser.LiteralContext arrayCtx, int i)
		{
			KrlVariableParser.SimpleLitContext simpleLitContext = arrayCtx as KrlVariableParser.SimpleLitContext;
			KrlValue result;
			if (simpleLitContext == null)
			{
				KrlVariableParser.StringLitContext stringLitContext = arrayCtx as KrlVariableParser.StringLitContext;
				if (stringLitContext == null)
				{
					throw new ArgumentOutOfRangeException("arrayCtx");
				}
				result = (KrlValue)this.VisitStringLit(stringLitContext);
			}
			else
			{
				result = (KrlValue)this.VisitSimpleLiteral(simpleLitContext.simpleLiteral());
			}
			result.ArrayIndex = new int[]
			{
				i
			};
			return result;
		}

		/// <summary>
		/// Builds an array Variant from indexed initializers. Each initializer carries its own
		/// index, and AddArrayElement uses arrayDim to place it within the flat array of flatSize
		/// slots. An empty initializer list returns null. String and ByteString arrays, and any
		/// type not listed, throw ArgumentOutOfRangeException. That exception, and any of the same
		/// kind thrown by the helpers, is caught and logged at Info level, and the declaration is
		/// then created without an initial value.
		/// </summary>
		private Variant? CreateArrayInitialization(KrlTypeDefinition krlType, int[] arrayDim, KrlVariableParser.ArrayInitializationContext[] ctx)
		{
			try
			{
				BuiltInType buildInType = VisitorHelper.GetBuildInType(krlType);
				TypeInfo typeInfo = new TypeInfo(buildInType, arrayDim.Length);
				int flatSize = KrlTypeConversion.CalcFlatArraySize(arrayDim);
				if (ctx.Length != 0)
				{
					Array hug;
					switch (buildInType)
					{
					case BuiltInType.Boolean:
						hug = ctx.Select(this.GetArrayElement).Aggregate(new bool[flatSize], (bool[] array, KrlValue item) => VisitorHelper.AddArrayElement<bool>(array, item, arrayDim));
						break;
					case BuiltInType.Int32:
						hug = ctx.Select(this.GetArrayElement).Aggregate(new int[flatSize], (int[] array, KrlValue item) => VisitorHelper.AddArrayElement<int>(array, item, arrayDim));
						break;
					case BuiltInType.Float:
						hug = ctx.Select(this.GetArrayElement).Aggregate(new float[flatSize], (float[] array, KrlValue item) => VisitorHelper.AddArrayElement<float>(array, item, arrayDim));
						break;
					case BuiltInType.Double:
						hug = ctx.Select(this.GetArrayElement).Aggregate(new double[flatSize], (double[] array, KrlValue item) => VisitorHelper.AddArrayElement<double>(array, item, arrayDim));
						break;
					case BuiltInType.ExtensionObject:
						hug = ctx.Select(this.GetArrayElement).Aggregate(new ExtensionObject[flatSize], (ExtensionObject[] array, KrlValue item) => VisitorHelper.AddArrayElement<ExtensionObject>(array, item, arrayDim));
						break;
					case BuiltInType.Enumeration:
					{
						// As in VisitAdsArray, enum slots start at -1 so that uninitialized
						// elements differ from ordinal 0.
						int[] ordinals = Enumerable.Repeat(-1, flatSize).ToArray();
						hug = ctx.Select(this.GetArrayElement).Aggregate(ordinals, (int[] array, KrlValue item) => VisitorHelper.AddArrayElement(array, item, arrayDim, krlType));
						break;
					}
					case BuiltInType.String:
					case BuiltInType.ByteString:
						throw new ArgumentOutOfRangeException();
					default:
						throw new ArgumentOutOfRangeException();
					}
					// As in VisitAdsArray, more than one dimension is wrapped in a Matrix.
					if (arrayDim.Length <= 1)
					{
						return new Variant(hug, typeInfo);
					}
					return new Variant(new Matrix(hug, buildInType, arrayDim), typeInfo);
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Info("Failed to initialize Array", Array.Empty<object>());
			}
			return null;
		}

		/// <summary>
		/// Fills a generic ComplexObject for a user-defined struct. Each simple field's type is
		/// looked up and set as currentKrlTypeDefinition before its literal is visited, so nested
		/// struct literals resolve against the field type. A field whose type cannot be found is
		/// skipped, with a warning already logged by GetFieldType. String fields are filled as
		/// CharType.
		/// </summary>
		private KrlValue CreateKrlStructValue(KrlVariableParser.StructElementContext[] structElements, KrlTypeDefinition typeDefinition)
		{
			ComplexObject complexObject = new ComplexObject(typeDefinition.GenericDataType);
			foreach (KrlVariableParser.StructElementContext structElementContext in structElements)
			{
				KrlVariableParser.StructSimpleElementContext structSimpleElementContext = structElementContext as KrlVariableParser.StructSimpleElementContext;
				if (structSimpleElementContext != null)
				{
					string fieldName = structSimpleElementContext.variableId().GetText();
					KrlTypeDefinition fieldType = this.GetFieldType(complexObject, fieldName, typeDefinition.Scope);
					if (fieldType != null)
					{
						this.currentKrlTypeDefinition = fieldType;
						KrlValue value = (KrlValue)this.VisitSimpleLiteral(structSimpleElementContext.simpleLiteral());
						StructHelper.Fill(complexObject, fieldName, value, fieldType);
					}
				}
				else
				{
					KrlVariableParser.StructStringElementContext structStringElementContext = structElementContext as KrlVariableParser.StructStringElementContext;
					if (structStringElementContext == null)
					{
						throw new ArgumentOutOfRangeException("element");
					}
					StructHelper.Fill(complexObject, structStringElementContext.variableId().GetText(), (KrlValue)this.VisitStructStringElement(structStringElementContext), KrlTypeDefinitionSimple.CharType);
				}
			}
			// Partial when the object has no type definition or when fewer elements were given
			// than the type defines. Example: a struct with 5 fields and a literal giving 3 is
			// partial.
			return new KrlValue(new Variant(complexObject), complexObject.TypeDefinition == null || structElements.Length < complexObject.TypeDefinition.Count);
		}

		/// <summary>
		/// Fills one of the fixed encodeable types through the given fill delegate. Field types are
		/// looked up with a global scope. When a field type is not found, currentKrlTypeDefinition
		/// keeps its previous value for that field's literal. The result counts as partial only
		/// when the literal has no elements at all.
		/// </summary>
		private KrlValue CreateKrlStructValue<T>(KrlVariableParser.StructElementContext[] structElements, T encodeable, Action<T, string, KrlValue> fill) where T : IEncodeable
		{
			foreach (KrlVariableParser.StructElementContext structElementContext in structElements)
			{
				KrlVariableParser.StructSimpleElementContext structSimpleElementContext = structElementContext as KrlVariableParser.StructSimpleElementContext;
				string fieldName;
				if (structSimpleElementContext != null)
				{
					fieldName = structSimpleElementContext.variableId().GetText();
					KrlTypeDefinition fieldType = this.GetFieldType(encodeable, fieldName, new Scope
					{
						IsGlobal = true
					});
					if (fieldType != null)
					{
						this.currentKrlTypeDefinition = fieldType;
					}
					KrlValue value = (KrlValue)this.VisitSimpleLiteral(structSimpleElementContext.simpleLiteral());
					fill(encodeable, fieldName, value);
				}
				else
				{
					KrlVariableParser.StructStringElementContext structStringElementContext = structElementContext as KrlVariableParser.StructStringElementContext;
					if (structStringElementContext == null)
					{
						throw new ArgumentOutOfRangeException("element");
					}
					fieldName = structStringElementContext.variableId().GetText();
					fill(encodeable, fieldName, (KrlValue)this.VisitStructStringElement(structStringElementContext));
				}
			}
			return new KrlValue(new Variant(encodeable), structElements.Length == 0);
		}

		/// <summary>
		/// Creates one declaration for each name in a list declaration, all sharing the type, const
		/// flag, pending comment and line comment. A name already in the repository for this scope
		/// returns the existing entry. For a string type the last dimension is the string length.
		/// Example: a CHAR list a[10], b[2,8] gives a with length 10 and no dimensions, and b with
		/// length 8 and dimensions [2]. Other types keep all dimensions and length 0.
		/// </summary>
		private KrlVariableDeclaration[] CreateVariableDeclarations(KrlVariableParser.VariableListDeclarationContext ctx, Scope scope, KrlTypeDefinition krlTypeDefinition, string comment)
		{
			KrlTypeDefinitionSimple krlTypeDefinitionSimple = krlTypeDefinition as KrlTypeDefinitionSimple;
			bool isString = krlTypeDefinition is KrlTypeDefinitionSimple && krlTypeDefinitionSimple.SimpleDataType.BuiltInType == BuiltInType.String;
			return ctx.variableDeclList().variableName().Select(delegate(KrlVariableParser.VariableNameContext nameContext)
			{
				string variableName = nameContext.variableId().GetText();
				KrlVariableDeclaration variable = this.Repo.GetVariable(variableName, scope);
				if (variable != null)
				{
					return variable;
				}
				int[] arrayDimensions = VisitorHelper.GetArrayDimensions(nameContext.arrayVariableSuffix());
				KrlVariableDeclaration krlVariableDeclaration = new KrlVariableDeclaration(variableName, scope)
				{
					IsConst = (ctx.CONST() != null),
					TypeDefinition = krlTypeDefinition,
					PreComment = comment,
					Comment = ctx.LINE_COMMENT()?.GetText().TrimStart(new char[]
					{
						';',
						' ',
						'\t'
					}).TrimEnd(Array.Empty<char>())
				};
				if (isString && arrayDimensions.Length != 0)
				{
					krlVariableDeclaration.StringLength = arrayDimensions[arrayDimensions.Length - 1];
					krlVariableDeclaration.ArrayDimensions = arrayDimensions.Take(arrayDimensions.Length - 1).ToArray();
				}
				else
				{
					krlVariableDeclaration.StringLength = 0;
					krlVariableDeclaration.ArrayDimensions = arrayDimensions;
				}
				return krlVariableDeclaration;
			}).ToArray();
		}

		/// <summary>
		/// Unlike AdsArrayElement, the index comes from the initializer's own suffix, so
		/// initializers may appear in any order.
		/// </summary>
		private KrlValue GetArrayElement(KrlVariableParser.ArrayInitializationContext arrayCtx)
		{
			KrlValue krlValue = (KrlValue)this.VisitSimpleLiteral(arrayCtx.simpleLiteral());
			krlValue.ArrayIndex = VisitorHelper.GetArrayIndex(arrayCtx.arrayVariableSuffix());
			return krlValue;
		}

		/// <summary>
		/// Resolves a field's KRL type. A fixed encodeable type is looked up through
		/// FindComplexFieldType. A ComplexObject is looked up through its type definition, and the
		/// field's data type name is then resolved in the repository with the given scope. A
		/// ComplexObject with no type definition or no such field yields null after a warning.
		/// </summary>
		private KrlTypeDefinition GetFieldType(IEncodeable encodeable, string fieldName, Scope scope)
		{
			ComplexObject complexObject = encodeable as ComplexObject;
			if (complexObject == null)
			{
				return KrlTypeConversion.FindComplexFieldType(fieldName, encodeable, this.Repo);
			}
			if (complexObject.TypeDefinition == null)
			{
				LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("The ComplexObject {0} has no type definition!", complexObject), Array.Empty<object>());
				return null;
			}
			KeyValuePair<string, GenericDataType> keyValuePair = KrlTypeConversion.FindFieldType(fieldName, complexObject.TypeDefinition);
			if (keyValuePair.Value != null)
			{
				return this.Repo.GetVariableType(keyValuePair.Value.Name.Name, scope);
			}
			LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("The type {0} has no field {1}!", complexObject.TypeDefinition.Name, fieldName), Array.Empty<object>());
			return null;
		}

		/// <summary>
		/// Resolves a declared type. A custom identifier or an internal struct name goes to the
		/// repository, which may return an unknown type that callers test with IsUnknown. BOOL,
		/// CHAR, INT and REAL map to fixed simple types, and any other primitive becomes a
		/// KrlTypeDefinitionUnknown carrying its text.
		/// </summary>
		private KrlTypeDefinition GetVariableType(KrlVariableParser.VariableTypeContext variableTypeContext, Scope scope)
		{
			KrlVariableParser.CustomContext customContext = variableTypeContext as KrlVariableParser.CustomContext;
			KrlTypeDefinition krlTypeDefinition;
			if (customContext == null)
			{
				KrlVariableParser.PredefinedContext predefinedContext = variableTypeContext as KrlVariableParser.PredefinedContext;
				if (predefinedContext == null)
				{
					KrlVariableParser.PrimitiveContext primitiveContext = variableTypeContext as KrlVariableParser.PrimitiveContext;
					if (primitiveContext == null)
					{
						throw new ArgumentOutOfRangeException("variableTypeContext");
					}
					KrlVariableParser.PrimitiveTypeContext primitiveTypeContext = primitiveContext.primitiveType();
					if (primitiveTypeContext is KrlVariableParser.BoolTypeContext)
					{
						krlTypeDefinition = KrlTypeDefinitionSimple.BoolType;
					}
					else if (primitiveTypeContext is KrlVariableParser.CharTypeContext)
					{
						krlTypeDefinition = KrlTypeDefinitionSimple.CharType;
					}
					else if (primitiveTypeContext is KrlVariableParser.IntTypeContext)
					{
						krlTypeDefinition = KrlTypeDefinitionSimple.IntType;
					}
					else if (primitiveTypeContext is KrlVariableParser.RealTypeContext)
					{
						krlTypeDefinition = KrlTypeDefinitionSimple.RealType;
					}
					else
					{
						krlTypeDefinition = new KrlTypeDefinitionUnknown(primitiveContext.primitiveType().GetText());
					}
				}
				else
				{
					krlTypeDefinition = this.Repo.GetVariableType(predefinedContext.internalStrucs().GetText(), scope);
				}
			}
			else
			{
				krlTypeDefinition = this.Repo.GetVariableType(customContext.IDENTIFIER().GetText(), scope);
			}
			return krlTypeDefinition;
		}

		/// <summary>
		/// Handles one declaration line and returns the comment that should be pending for the next
		/// line. A declaration takes the pending comment as its PreComment and returns null, so
		/// each comment attaches to at most one declaration. A declaration whose type is unknown is
		/// recorded with AddMissing and skipped. A comment line replaces the pending comment, and a
		/// blank line clears it.
		/// </summary>
		private string VisitDeclarationLine(KrlVariableParser.DeclarationLineContext lineContext, string singleLineComment)
		{
			KrlVariableParser.ArrayVariableDeclAndInitContext arrayVariableDeclAndInitContext = lineContext.arrayVariableDeclAndInit();
			if (arrayVariableDeclAndInitContext != null)
			{
				KrlVariableParser.OtherArrayContext otherArrayContext = arrayVariableDeclAndInitContext as KrlVariableParser.OtherArrayContext;
				KrlVariableDeclaration krlVariableDeclaration;
				if (otherArrayContext == null)
				{
					KrlVariableParser.StringArrayContext stringArrayContext = arrayVariableDeclAndInitContext as KrlVariableParser.StringArrayContext;
					if (stringArrayContext == null)
					{
						// An array alternative that is neither an ordinary nor a CHAR array adds
						// nothing and keeps the pending comment.
						return singleLineComment;
					}
					krlVariableDeclaration = (KrlVariableDeclaration)this.VisitStringArray(stringArrayContext);
				}
				else
				{
					Scope scope = new Scope
					{
						Module = this.moduleScope,
						IsGlobal = (otherArrayContext.GLOBAL() != null)
					};
					KrlTypeDefinition variableType = this.GetVariableType(otherArrayContext.variableType(), scope);
					// The type is resolved here before VisitOtherArray so that an unknown element
					// type is recorded as missing instead of producing a declaration.
					if (variableType.IsUnknown)
					{
						this.Repo.AddMissing(variableType, scope);
						return null;
					}
					krlVariableDeclaration = (KrlVariableDeclaration)this.VisitOtherArray(otherArrayContext);
				}
				krlVariableDeclaration.PreComment = singleLineComment;
				this.Repo.Add(krlVariableDeclaration);
				return null;
			}
			KrlVariableParser.StructureDefinitionContext structureDefinitionContext = lineContext.structureDefinition();
			if (structureDefinitionContext != null)
			{
				try
				{
					KrlTypeDefinition krlTypeDefinition = (KrlTypeDefinition)this.VisitStructureDefinition(structureDefinitionContext);
					// Struct types that the repository treats as internal are not added when they
					// come from a system module.
					if (this.moduleScope.IsSystem && this.Repo.IsInternalType(krlTypeDefinition.Name))
					{
						return null;
					}
					krlTypeDefinition.PreComment = singleLineComment;
					this.Repo.Add(krlTypeDefinition);
					return null;
				}
				catch (KrlParserException ex) when (ex.Failure == KrlParserException.Failures.UnknownFieldType)
				{
					this.Repo.AddMissing(ex.MissingTypeDefinition, ex.Scope);
					return null;
				}
			}
			KrlVariableParser.EnumDefinitionContext enumDefinitionContext = lineContext.enumDefinition();
			if (enumDefinitionContext != null)
			{
				KrlTypeDefinition enumTypeDefinition = (KrlTypeDefinition)this.VisitEnumDefinition(enumDefinitionContext);
				if (this.moduleScope.IsSystem && this.Repo.IsInternalType(enumTypeDefinition.Name))
				{
					return null;
				}
				enumTypeDefinition.PreComment = singleLineComment;
				this.Repo.Add(enumTypeDefinition);
				return null;
			}
			else
			{
				KrlVariableParser.VariableListDeclarationContext variableListDeclarationContext = lineContext.variableListDeclaration();
				if (variableListDeclarationContext != null)
				{
					Scope scope = new Scope
					{
						Module = this.moduleScope,
						IsGlobal = (variableListDeclarationContext.GLOBAL() != null)
					};
					// As for arrays, an unknown type drops the whole list declaration after
					// recording the missing type.
					KrlTypeDefinition variableType = this.GetVariableType(variableListDeclarationContext.variableType(), scope);
					if (variableType.IsUnknown)
					{
						this.Repo.AddMissing(variableType, scope);
						return null;
					}
					foreach (KrlVariableDeclaration definition in this.CreateVariableDeclarations(variableListDeclarationContext, scope, variableType, singleLineComment))
					{
						this.Repo.Add(definition);
					}
					return null;
				}
				else
				{
					KrlVariableParser.VariableDeclAndInitContext variableDeclAndInitContext = lineContext.variableDeclAndInit();
					if (variableDeclAndInitContext != null)
					{
						Scope scope = new Scope
						{
							Module = this.moduleScope,
							IsGlobal = (variableDeclAndInitContext.GLOBAL() != null)
						};
						KrlTypeDefinition variableType = this.GetVariableType(variableDeclAndInitContext.variableType(), scope);
						if (variableType.IsUnknown)
						{
							this.Repo.AddMissing(variableType, scope);
							return null;
						}
						KrlVariableDeclaration krlVariableDeclaration = (KrlVariableDeclaration)this.VisitVariableDeclAndInit(variableDeclAndInitContext);
						krlVariableDeclaration.PreComment = singleLineComment;
						this.Repo.Add(krlVariableDeclaration);
						return null;
					}
					else if (lineContext.signalDeclaration() != null)
					{
						KrlSignalDeclaration krlSignalDeclaration;
						try
						{
							krlSignalDeclaration = (KrlSignalDeclaration)this.VisitSignalDeclaration(lineContext.signalDeclaration());
						}
						catch (InvalidOperationException e)
						{
							// An invalid range in a signal declaration drops only this line, with
							// a warning.
							LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(e, "The signal declaration is invalid!", Array.Empty<object>());
							return null;
						}
						if (krlSignalDeclaration != null)
						{
							krlSignalDeclaration.PreComment = singleLineComment;
							this.Repo.Add(krlSignalDeclaration);
						}
						return null;
					}
					else if (lineContext.forwardDeclaration() == null && lineContext.importStatement() == null && lineContext.channelDeclaration() == null)
					{
						if (lineContext.errorStatement() != null)
						{
							LandaliaLoggerTemplate<TraceModule.ModuleInfo>.Warning(string.Format("Error statement in datalist! {0} L:{1} C:{2} {3}", new object[]
							{
								this.moduleScope.ModulePath,
								lineContext.Start.Line,
								lineContext.Start.Column,
								lineContext.GetText()
							}), Array.Empty<object>());
							return null;
						}
						// The comment is trimmed the same way as trailing line comments, before it
						// is tested against IgnorePattern.
						if (lineContext.LINE_COMMENT() != null)
						{
							string comment = lineContext.LINE_COMMENT().GetText().TrimStart(new char[]
							{
								';',
								' ',
								'\t'
							}).TrimEnd(Array.Empty<char>());
							// FOLD and ENDFOLD markers and separator lines are not kept. Example:
							// a comment of seven '=' characters matches the repeat alternative and
							// clears the pending comment.
							singleLineComment = (KrlVariableVisitor.IgnorePattern.Match(comment).Success ? null : comment);
							return singleLineComment;
						}
						// A blank line clears the pending comment, so a comment separated by an
						// empty line does not attach to the next declaration.
						if (lineContext.NEWLINE() != null)
						{
							singleLineComment = null;
						}
						return singleLineComment;
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Module parsing writes the module name and public flag into this shared object, and every
		/// Scope built here points to it.
		/// </summary>
		private readonly ModuleScope moduleScope;

		/// <summary>
		/// Set only in value-parsing mode; it supplies the dimensions, type and scope for
		/// VisitAdsArray.
		/// </summary>
		private readonly KrlVariableDataInfo variable;

		/// <summary>
		/// The target type for literals being visited. Declaration visitors set it and then clear
		/// it, and struct visitors save and restore it around field visits.
		/// </summary>
		private KrlTypeDefinition currentKrlTypeDefinition;

		/// <summary>
		/// With IgnorePatternWhitespace the spaces in the pattern are ignored, leaving three
		/// alternatives: text starting with FOLD, text starting with ENDFOLD, or any non-space
		/// character followed by at least six more of the same character.
		/// </summary>
		private static readonly Regex IgnorePattern = new Regex("^FOLD | ^ENDFOLD | (\\S)\\1{6,}", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.Singleline);
	}
}
