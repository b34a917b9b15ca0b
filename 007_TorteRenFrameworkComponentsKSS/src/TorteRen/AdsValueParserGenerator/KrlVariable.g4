// KRL declarations: data lists (DEFDAT ... ENDDAT), the system data lists $OPERATE*.SRC (DEF ... END), single
// declaration lines and ADS value literals. The build generates KrlVariableLexer, KrlVariableParser and
// IKrlVariableVisitor from it; KrlVariableBaseVisitor is kept in src/. KRL is case-insensitive.
grammar KrlVariable;

// ---- entry rules --------------------------------------------------------------------------------------------------

adsValue
    : adsScalar
    | adsArray
    ;

adsArray
    : literal (','? literal)* ','? EOF
    ;

adsScalar
    : literal EOF
    ;

moduleData
    : (LINE_COMMENT? NEWLINE)* DEFDAT IDENTIFIER PUBLIC? LINE_COMMENT? NEWLINE declarationLine* ENDDAT
    ;

sysModuleData
    : (LINE_COMMENT? NEWLINE)* DEF (OPERATE | OPERATE2) '(' ')' LINE_COMMENT? NEWLINE declarationLine* END
    ;

declarationLine
    : ( arrayVariableDeclAndInit
      | structureDefinition
      | enumDefinition
      | variableListDeclaration
      | variableDeclAndInit
      | signalDeclaration
      | forwardDeclaration
      | importStatement
      | channelDeclaration
      | errorStatement
      | LINE_COMMENT
      )? (NEWLINE | EOF)
    ;

// ---- declarations -------------------------------------------------------------------------------------------------

structureDefinition
    : DECL? GLOBAL? STRUC variableId structElementDeclList (',' structElementDeclList)* LINE_COMMENT?
    ;

enumDefinition
    : DECL? GLOBAL? ENUM variableId enumValue (',' enumValue)* LINE_COMMENT?
    ;

enumValue
    : variableId
    | INTLITERAL
    ;

signalDeclaration
    : DECL? GLOBAL? SIGNAL variableId input (TO input)? LINE_COMMENT?       # InputSignalDecl
    | DECL? GLOBAL? SIGNAL variableId output (TO output)? LINE_COMMENT?     # OutputSignalDecl
    | DECL? GLOBAL? SIGNAL variableId analogInput LINE_COMMENT?             # AnalogInputSignalDecl
    | DECL? GLOBAL? SIGNAL variableId analogOutput LINE_COMMENT?            # AnalogOutputSignalDecl
    | DECL? GLOBAL? SIGNAL variableId FALSE LINE_COMMENT?                   # DisableSignalDecl
    ;

input
    : SYS_IN '[' INTLITERAL ']'
    ;

output
    : SYS_OUT '[' INTLITERAL ']'
    ;

analogInput
    : SYS_ANIN '[' INTLITERAL ']'
    ;

analogOutput
    : SYS_ANOUT '[' INTLITERAL ']'
    ;

// A CHAR array is a string (its last dimension is the length); the element lines follow the declaration.
arrayVariableDeclAndInit
    : DECL? GLOBAL? CONST? CHAR variableId arrayVariableSuffix LINE_COMMENT? (NEWLINE stringInitialization)*      # StringArray
    | DECL? GLOBAL? CONST? variableType variableId arrayVariableSuffix LINE_COMMENT? (NEWLINE arrayInitialization)* # OtherArray
    ;

variableDeclAndInit
    : DECL? GLOBAL? CONST? variableType variableId '=' simpleLiteral LINE_COMMENT?
    ;

variableListDeclaration
    : DECL? GLOBAL? CONST? variableType variableDeclList LINE_COMMENT?
    ;

variableDeclList
    : variableName (',' variableName)*
    ;

arrayInitialization
    : variableId arrayVariableSuffix '=' simpleLiteral LINE_COMMENT?
    ;

stringInitialization
    : variableId arrayVariableOpenSuffix '=' (REGULAR_STRING | CHARACTER_LITERAL) LINE_COMMENT?
    ;

structElementDeclList
    : variableType structFieldDecl (',' structFieldDecl)*
    ;

structFieldDecl
    : variableId ('[' INTLITERAL ']')?
    ;

// ---- struct literals ----------------------------------------------------------------------------------------------

structLiteral
    : '{' (structTypeName ':')? structElementList? '}'
    ;

structTypeName
    : internalStrucs
    | IDENTIFIER
    ;

structElementList
    : structElement (',' structElement)*
    ;

structElement
    : variableId simpleLiteral                                     # StructSimpleElement
    | variableId ('[' ']')? (REGULAR_STRING | CHARACTER_LITERAL)   # StructStringElement
    ;

// ---- names and types ----------------------------------------------------------------------------------------------

variableId
    : IDENTIFIER
    ;

variableName
    : variableId arrayVariableSuffix?
    ;

arrayVariableSuffix
    : '[' INTLITERAL ']'                                # OneDimension
    | '[' INTLITERAL ',' INTLITERAL ']'                 # TwoDimension
    | '[' INTLITERAL ',' INTLITERAL ',' INTLITERAL ']'  # ThreeDimension
    ;

arrayVariableOpenSuffix
    : '[' ']'                                           # OneDimensionOpen
    | '[' INTLITERAL ',' ']'                            # TwoDimensionOpen
    | '[' INTLITERAL ',' INTLITERAL ',' ']'             # ThreeDimensionOpen
    ;

enumElement
    : '#' variableId
    ;

variableType
    : primitiveType     # Primitive
    | internalStrucs    # Predefined
    | IDENTIFIER        # Custom
    ;

primitiveType
    : BOOL              # BoolType
    | CHAR              # CharType
    | INT               # IntType
    | REAL              # RealType
    ;

internalStrucs
    : CALL_STACK        # CallStackType
    | FRAME             # FrameType
    | E6AXIS            # E6AxisType
    | AXIS              # AxisType
    | E6POS             # E6PosType
    | POS               # PosType
    | E3AXIS            # E3AxisType
    | E3POS             # E3PosType
    ;

// ---- literals -----------------------------------------------------------------------------------------------------

literal
    : simpleLiteral     # SimpleLit
    | REGULAR_STRING    # StringLit
    ;

simpleLiteral
    : INTLITERAL        # IntLit
    | FLOATLITERAL      # FloatLit
    | (TRUE | FALSE)    # BoolLit
    | CHARACTER_LITERAL # CharLit
    | enumElement       # EnumLit
    | structLiteral     # StrucLit
    ;

// ---- lines that declare nothing -----------------------------------------------------------------------------------

channelDeclaration
    : CHANNEL ':'? channelName ':'? interfaceName structureVariable? LINE_COMMENT?
    ;

channelName
    : IDENTIFIER
    ;

interfaceName
    : IDENTIFIER
    ;

structureVariable
    : IDENTIFIER
    | structLiteral
    ;

forwardDeclaration
    : EXT functionName '(' (parameterWithType (',' parameterWithType)*)? ')' LINE_COMMENT?                    # DummyForward
    | EXTFCT variableType functionName '(' (parameterWithType (',' parameterWithType)*)? ')' LINE_COMMENT?    # DummyForwardFunc
    ;

functionName
    : IDENTIFIER
    ;

parameterWithType
    : variableType arrayVariableOpenSuffix? (':' IDENTIFIER)?
    ;

importStatement
    : IMPORT variableType variableId arrayVariableOpenSuffix? IS ~(NEWLINE | LINE_COMMENT)+ LINE_COMMENT?
    ;

// A statement in a data list: an assignment outside a declaration.
errorStatement
    : variableId (arrayVariableSuffix | arrayVariableOpenSuffix)? '=' literal LINE_COMMENT?
    ;

// ---- lexer --------------------------------------------------------------------------------------------------------

DEFDAT      : D E F D A T ;
ENDDAT      : E N D D A T ;
DEF         : D E F ;
END         : E N D ;
PUBLIC      : P U B L I C ;
DECL        : D E C L ;
GLOBAL      : G L O B A L ;
CONST       : C O N S T ;
STRUC       : S T R U C ;
ENUM        : E N U M ;
SIGNAL      : S I G N A L ;
TO          : T O ;
CHANNEL     : C H A N N E L ;
IMPORT      : I M P O R T ;
IS          : I S ;
EXT         : E X T P? ;
EXTFCT      : E X T F C T P? ;
TRUE        : T R U E ;
FALSE       : F A L S E ;
BOOL        : B O O L ;
CHAR        : C H A R ;
INT         : I N T ;
REAL        : R E A L ;
CALL_STACK  : C A L L '_' S T A C K ;
FRAME       : F R A M E ;
E6AXIS      : E '6' A X I S ;
AXIS        : A X I S ;
E6POS       : E '6' P O S ;
POS         : P O S ;
E3AXIS      : E '3' A X I S ;
E3POS       : E '3' P O S ;
OPERATE     : '$' O P E R A T E ('_' R '1')? ;
OPERATE2    : '$' O P E R A T E '_2' ;
SYS_IN      : '$' I N ;
SYS_OUT     : '$' O U T ;
SYS_ANIN    : '$' A N I N ;
SYS_ANOUT   : '$' A N O U T ;

FLOATLITERAL
    : [+-]? DIGIT+ '.' DIGIT* EXPONENT?
    | [+-]? '.' DIGIT+ EXPONENT?
    | [+-]? DIGIT+ EXPONENT
    ;

INTLITERAL
    : [+-]? DIGIT+
    | '\'' H HEXDIGIT+ '\''
    | '\'' B [01]+ '\''
    ;

// A string of one character (the value of a CHAR); wherever a string is allowed, it is too.
CHARACTER_LITERAL
    : '"' ~["'\r\n] '"'
    ;

// Inside a string an apostrophe opens an escape: '"' (quote), ''' (apostrophe), 'Hxx' (character code).
REGULAR_STRING
    : '"' ( '\'' ( '"' | '\'' | [hH] HEXDIGIT+ ) '\'' | '\'' | ~["'\r\n] )* '"'
    ;

IDENTIFIER
    : [a-zA-Z_$] [a-zA-Z0-9_$]*
    ;

LINE_COMMENT
    : ';' ~[\r\n]*
    ;

NEWLINE
    : '\r'? '\n'
    | '\r'
    ;

// File attributes (&ACCESS, &REL, &PARAM ...) carry no declaration.
ATTRIBUTE
    : '&' ~[\r\n]* -> skip
    ;

WS
    : [ \t\f]+ -> channel(HIDDEN)
    ;

OTHER
    : .
    ;

// Fragments stay last, so that RuleNames[tokenType - 1] names the token (see KrlDataListParserFactory.Tokens).
fragment DIGIT    : [0-9] ;
fragment HEXDIGIT : [0-9a-fA-F] ;
fragment EXPONENT : [eE] [+-]? DIGIT+ ;
fragment A : [aA] ;
fragment B : [bB] ;
fragment C : [cC] ;
fragment D : [dD] ;
fragment E : [eE] ;
fragment F : [fF] ;
fragment G : [gG] ;
fragment H : [hH] ;
fragment I : [iI] ;
fragment K : [kK] ;
fragment L : [lL] ;
fragment M : [mM] ;
fragment N : [nN] ;
fragment O : [oO] ;
fragment P : [pP] ;
fragment R : [rR] ;
fragment S : [sS] ;
fragment T : [tT] ;
fragment U : [uU] ;
fragment X : [xX] ;
