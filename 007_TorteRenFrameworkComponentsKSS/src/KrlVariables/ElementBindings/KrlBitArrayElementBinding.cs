/*
 * Exposes a single bit of a KRL bit array as its own boolean variable. The constructor turns the
 * declared KRL index into a zero-based position and builds the element's name and address from the
 * parent. ConvertFromSource then extracts that bit from each value read for the parent.
 */
using System;
using System.Collections;

using TorteRen.Framework.Binding;
using TorteRen.Framework.DataInfo;
using TorteRen.Framework.DataSource.Variable;

using NormeTra.UaBase;

namespace TorteRen.Framework.Components.KSS.KrlVariables.ElementBindings
{
	internal class KrlBitArrayElementBinding : VariableBinding
	{
		public KrlBitArrayElementBinding(KrlVariableBinding variableVariableInfo, uint index) : base(variableVariableInfo)
		{
			// The parent's address must carry a fragment, which marks it as an addressable array;
			// otherwise construction fails.
			if(!variableVariableInfo.Address.HasFragment)
			{
				throw new ArgumentException($"The parent {variableVariableInfo} has no valid fragment! A array element binding needs a parent array!", nameof(variableVariableInfo));
			}

			this.SourceDataType = typeof(bool);
			// The element name is the parent's browse name with its dimensions stripped, followed
			// by the requested KRL index in brackets.
			this.AbsoluteName = new AbsoluteName(GetElementName(variableVariableInfo.BrowseName, index), null);
			GetRange(variableVariableInfo, index, out this.normalizedIndex);

			//set the correct address. As this is a new variable, we have to set the address by hand.
			this.Address = this.Profile.CreateAddress(InnerVariableInfo.Address.AbsolutePath, this.BrowseName, "");
		}

		/// <inheritdoc />
		public override DataSourceValue ConvertFromSource(DataSourceValue dataSourceValue)
		{
			if(!(dataSourceValue.DataValue.Value is BitArray bitArray))
			{
				// A value that is not already a BitArray is unpacked from its bytes, least
				// significant bit of each byte first, so the bytes {0x02} set only position 1.
				bitArray = new BitArray(dataSourceValue.DataValue.WrappedValue.ToByteArray());
			}

			// if we have not received a valid array (in case of error states), a timestamp would not be available either
			DataValue dv = bitArray.Length <= this.normalizedIndex
				? new DataValue(StatusCodes.BadIndexRangeInvalid)
				: new DataValue(bitArray[(int) this.normalizedIndex], dataSourceValue.DataValue.SourceTimestamp);

			return new DataSourceValue(this, dv, dataSourceValue.CallerState);
		}

		private static string GetElementName(string variableInfoName, uint index)
		{
			return $"{VariableBinding.StripDimensions(variableInfoName)}[{index}]";
		}

		private static NumericRange GetRange(IVariableInfo variableInfo, uint index, out uint normalizedIndex)
		{
			// KRL indexes count from the parent's StartIndex; with StartIndex 1, index 5 is stored
			// as position 4.
			normalizedIndex = index - variableInfo.StartIndex;
			return new NumericRange((int) normalizedIndex);
		}

		private readonly uint normalizedIndex;
	}
}
