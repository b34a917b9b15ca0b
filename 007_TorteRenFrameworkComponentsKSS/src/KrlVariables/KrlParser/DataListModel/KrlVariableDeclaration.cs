/*
 * Describes a declared KRL variable: its type definition, optional initial value, array
 * dimensions, string length and constness. Access rights and the array and string flags are
 * derived from these.
 */
using System;


using NormeTra.UaBase;

using Access = TorteRen.Framework.DataInfo.AccessLevels;

namespace TorteRen.Framework.Components.KSS.KrlVariables.KrlParser.DataListModel
{
	public class KrlVariableDeclaration : KrlDefinitionBase
	{
		public KrlVariableDeclaration(string name, Scope scope) : base(name, scope)
		{
		}

		/// <summary>
		/// Constants are read-only; every other variable is readable and writable.
		/// </summary>
		public Access Access => this.IsConst ? Access.CurrentRead : Access.CurrentRead | Access.CurrentWrite;

		public int StringLength { get; set; }
		public bool IsString => this.StringLength > 0;
		public int[] ArrayDimensions { get; set; } = Array.Empty<int>();
		public Variant? InitialValue { get; set; }
		public KrlTypeDefinition TypeDefinition { get; set; }

		/// <summary>
		/// A null ArrayDimensions counts as not an array, as does the default empty array.
		/// </summary>
		public bool IsArray => this.ArrayDimensions?.Length > 0;

		public bool IsConst { get; set; }
	}
}
