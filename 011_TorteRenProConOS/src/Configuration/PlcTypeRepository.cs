/*
 * Holds a fixed list of PLC types that can be looked up by name, plus a dictionary of generic data
 * types keyed by string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTra.UaBase;

namespace TorteRen.ProConOS.Configuration
{
    public class PlcTypeRepository
    {
        public readonly IDictionary<string, GenericDataType> GenericTypes = new Dictionary<string, GenericDataType>();

        public PlcTypeRepository(IEnumerable<PlcType> types)
        {
            // Copies the sequence into a new list, so later changes to the source do not reach the
            // repository.
            PlcTypes = types.ToList();
        }

        public IList<PlcType> PlcTypes { get; }

        public PlcType GetByName(string name)
        {
           // Uses a case-sensitive ordinal match and returns the first type with that name, or
           // null if none matches.
           return PlcTypes.FirstOrDefault(type => type.Name.Equals(name));
        }
    }
}
