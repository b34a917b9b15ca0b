using System.CodeDom.Compiler;

using NormeTra.UaBase;
using NormeTra.UaServer;
