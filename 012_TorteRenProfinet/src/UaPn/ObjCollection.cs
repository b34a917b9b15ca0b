/*
 * Gives each of seventeen element types a list wrapper that the data contract serializer treats as
 * a collection, converts to and from plain arrays, and clones element by element through
 * TypeUtils.Clone, then adds one option-set type with its own list wrapper. Every wrapper follows
 * the same pattern: an array converts implicitly into a new list, with null becoming an empty
 * list, while the explicit conversion back yields a fresh array or null. The option set keeps its
 * state in two one-byte arrays inherited from OptionSet. Its constructor and a pre-deserialization
 * hook allocate those arrays before Flags or SetValidBits index them. Its encoding, equality and
 * cloning defer to the base type, adding only its own type and encoding identifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using NormeTra.UaBase;

namespace TorteRen.Profinet.UaPn
{
    #region EthernetEnumLinkStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class EthernetEnumLinkStateCollection : List<EthernetEnumLinkState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public EthernetEnumLinkStateCollection()
        {
        }

        /// <remarks />
        public EthernetEnumLinkStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public EthernetEnumLinkStateCollection(IEnumerable<EthernetEnumLinkState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator EthernetEnumLinkStateCollection(EthernetEnumLinkState[] values)
        {
            // A null array becomes an empty list rather than null, so code that receives the
            // implicit conversion can call Count or Add without first checking for null.
            if (values != null)
            {
                // The List constructor copies the array's element references into a new backing
                // store, so later writes to the array's slots do not show up in the collection.
                return new EthernetEnumLinkStateCollection(values);
            }

            return new EthernetEnumLinkStateCollection();
        }

        /// <remarks />
        public static explicit operator EthernetEnumLinkState[](EthernetEnumLinkStateCollection values)
        {
            // Unlike the implicit direction, null maps back to null here; a null array converted
            // in and then back out therefore comes out as an empty array of length 0, not null.
            if (values != null)
            {
                // ToArray allocates a new array on every call, so writing into the returned array
                // leaves the collection unchanged.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Capacity is preset to Count so adding the copies never regrows the list; with 3
            // items the clone starts with capacity 3 and the loop adds exactly 3.
            EthernetEnumLinkStateCollection clone = new EthernetEnumLinkStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each element goes through TypeUtils.Clone and is cast back to the element type,
                // and the cast throws InvalidCastException if that call returns an object of
                // another type.
                clone.Add((EthernetEnumLinkState)TypeUtils.Clone(this[ii]));
            }

            // The result is typed object to satisfy ICloneable, so callers cast it back to
            // EthernetEnumLinkStateCollection; order and count match the source.
            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumARStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumARStateCollection : List<PnEnumARState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumARStateCollection()
        {
        }

        /// <remarks />
        public PnEnumARStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumARStateCollection(IEnumerable<PnEnumARState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumARStateCollection(PnEnumARState[] values)
        {
            // Same null rule as the other wrappers: assigning a null PnEnumARState[] gives a list
            // with Count 0, never a null reference.
            if (values != null)
            {
                // The new list owns its own copy of the slots, so replacing an entry in the source
                // array afterwards does not change it.
                return new PnEnumARStateCollection(values);
            }

            return new PnEnumARStateCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumARState[](PnEnumARStateCollection values)
        {
            // Being explicit, this conversion needs a cast at the call site; it is the only
            // direction that can produce null.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Preallocating Count avoids growth while the loop adds; an empty source yields an
            // empty clone with capacity 0.
            PnEnumARStateCollection clone = new PnEnumARStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Copies are added in index order, so position ii in the clone corresponds to
                // position ii in the source.
                clone.Add((PnEnumARState)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumARTypeCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumARTypeCollection : List<PnEnumARType>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumARTypeCollection()
        {
        }

        /// <remarks />
        public PnEnumARTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumARTypeCollection(IEnumerable<PnEnumARType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumARTypeCollection(PnEnumARType[] values)
        {
            // An array of any length, including 0, is accepted; only a null reference takes the
            // empty-list branch below.
            if (values != null)
            {
                return new PnEnumARTypeCollection(values);
            }

            // Returning a fresh empty list rather than a shared instance means callers may add to
            // it without affecting other conversions.
            return new PnEnumARTypeCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumARType[](PnEnumARTypeCollection values)
        {
            if (values != null)
            {
                // The returned array has exactly Count elements; for a list of 4 entries ToArray
                // returns a new array of length 4.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone is a separate list, so adding or removing entries on it leaves this
            // PnEnumARTypeCollection unchanged.
            PnEnumARTypeCollection clone = new PnEnumARTypeCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The loop reads Count on every pass, so the source must not change size while the
                // copy runs.
                clone.Add((PnEnumARType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumAssetChangeCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumAssetChangeCollection : List<PnEnumAssetChange>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumAssetChangeCollection()
        {
        }

        /// <remarks />
        public PnEnumAssetChangeCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumAssetChangeCollection(IEnumerable<PnEnumAssetChange> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumAssetChangeCollection(PnEnumAssetChange[] values)
        {
            // The null branch keeps the implicit conversion from ever yielding null for
            // PnEnumAssetChangeCollection targets.
            if (values != null)
            {
                return new PnEnumAssetChangeCollection(values);
            }

            return new PnEnumAssetChangeCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumAssetChange[](PnEnumAssetChangeCollection values)
        {
            // Null in gives null out, which callers that need an array must still check for.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The copy starts empty with room for Count entries and is filled only through Add
            // below.
            PnEnumAssetChangeCollection clone = new PnEnumAssetChangeCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each entry is copied individually through TypeUtils.Clone rather than referenced
                // from the source list.
                clone.Add((PnEnumAssetChange)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumAssetTypeCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumAssetTypeCollection : List<PnEnumAssetType>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumAssetTypeCollection()
        {
        }

        /// <remarks />
        public PnEnumAssetTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumAssetTypeCollection(IEnumerable<PnEnumAssetType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumAssetTypeCollection(PnEnumAssetType[] values)
        {
            // Null input produces an empty PnEnumAssetTypeCollection, matching every other wrapper
            // in this set.
            if (values != null)
            {
                return new PnEnumAssetTypeCollection(values);
            }

            return new PnEnumAssetTypeCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumAssetType[](PnEnumAssetTypeCollection values)
        {
            if (values != null)
            {
                // The copy reflects the list at the moment of the call; entries added later are
                // not included.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // With 2 source entries, the clone is created with capacity 2 and ends with Count 2
            // after the loop.
            PnEnumAssetTypeCollection clone = new PnEnumAssetTypeCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The cast back to PnEnumAssetType requires TypeUtils.Clone to return that exact
                // element type.
                clone.Add((PnEnumAssetType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumChannelAccumulativeCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumChannelAccumulativeCollection : List<PnEnumChannelAccumulative>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumChannelAccumulativeCollection()
        {
        }

        /// <remarks />
        public PnEnumChannelAccumulativeCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumChannelAccumulativeCollection(IEnumerable<PnEnumChannelAccumulative> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumChannelAccumulativeCollection(PnEnumChannelAccumulative[] values)
        {
            // Accepting a null array here lets an absent array field be assigned directly to a
            // collection-typed member.
            if (values != null)
            {
                return new PnEnumChannelAccumulativeCollection(values);
            }

            return new PnEnumChannelAccumulativeCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumChannelAccumulative[](PnEnumChannelAccumulativeCollection values)
        {
            // The explicit operator does not turn an empty list into null; an empty collection
            // becomes an array of length 0.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Capacity equal to Count sizes the backing store once for the whole copy.
            PnEnumChannelAccumulativeCollection clone = new PnEnumChannelAccumulativeCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Entries are cloned and appended one by one, preserving the source order.
                clone.Add((PnEnumChannelAccumulative)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumChannelDirectionCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumChannelDirectionCollection : List<PnEnumChannelDirection>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumChannelDirectionCollection()
        {
        }

        /// <remarks />
        public PnEnumChannelDirectionCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumChannelDirectionCollection(IEnumerable<PnEnumChannelDirection> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumChannelDirectionCollection(PnEnumChannelDirection[] values)
        {
            // The empty list returned for null has capacity 0 and grows on first Add.
            if (values != null)
            {
                return new PnEnumChannelDirectionCollection(values);
            }

            return new PnEnumChannelDirectionCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumChannelDirection[](PnEnumChannelDirectionCollection values)
        {
            // Only a null collection reference yields null; any list instance, even an empty one,
            // yields an array.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone is built as the concrete wrapper type, so Clone's result can be cast to
            // PnEnumChannelDirectionCollection.
            PnEnumChannelDirectionCollection clone = new PnEnumChannelDirectionCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Indexing by ii walks positions 0 to Count - 1; with 5 entries the loop body runs
                // 5 times.
                clone.Add((PnEnumChannelDirection)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumChannelMaintenanceCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumChannelMaintenanceCollection : List<PnEnumChannelMaintenance>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumChannelMaintenanceCollection()
        {
        }

        /// <remarks />
        public PnEnumChannelMaintenanceCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumChannelMaintenanceCollection(IEnumerable<PnEnumChannelMaintenance> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumChannelMaintenanceCollection(PnEnumChannelMaintenance[] values)
        {
            // Converting a null PnEnumChannelMaintenance[] gives an empty list rather than
            // throwing.
            if (values != null)
            {
                return new PnEnumChannelMaintenanceCollection(values);
            }

            return new PnEnumChannelMaintenanceCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumChannelMaintenance[](PnEnumChannelMaintenanceCollection values)
        {
            // Returns null only for a null collection; the null check keeps the ToArray call from
            // running on a null reference.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Sizing by Count means the loop's Add calls never trigger reallocation.
            PnEnumChannelMaintenanceCollection clone = new PnEnumChannelMaintenanceCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The cast back to PnEnumChannelMaintenance relies on TypeUtils.Clone returning
                // that type for each entry.
                clone.Add((PnEnumChannelMaintenance)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumChannelSpecifierCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumChannelSpecifierCollection : List<PnEnumChannelSpecifier>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumChannelSpecifierCollection()
        {
        }

        /// <remarks />
        public PnEnumChannelSpecifierCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumChannelSpecifierCollection(IEnumerable<PnEnumChannelSpecifier> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumChannelSpecifierCollection(PnEnumChannelSpecifier[] values)
        {
            // Same conversion pattern: non-null arrays are copied into a new list, null gives an
            // empty one.
            if (values != null)
            {
                return new PnEnumChannelSpecifierCollection(values);
            }

            return new PnEnumChannelSpecifierCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumChannelSpecifier[](PnEnumChannelSpecifierCollection values)
        {
            if (values != null)
            {
                // The new array is detached from the list, so later Add or Remove calls do not
                // change it.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Starting from capacity Count keeps the copy's storage the same size as the data it
            // holds.
            PnEnumChannelSpecifierCollection clone = new PnEnumChannelSpecifierCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each position is copied in turn, so duplicate entries in the source remain
                // duplicates in the clone.
                clone.Add((PnEnumChannelSpecifier)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumChannelTypeCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumChannelTypeCollection : List<PnEnumChannelType>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumChannelTypeCollection()
        {
        }

        /// <remarks />
        public PnEnumChannelTypeCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumChannelTypeCollection(IEnumerable<PnEnumChannelType> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumChannelTypeCollection(PnEnumChannelType[] values)
        {
            // An implicit conversion lets a PnEnumChannelType[] be passed wherever this collection
            // type is expected.
            if (values != null)
            {
                return new PnEnumChannelTypeCollection(values);
            }

            return new PnEnumChannelTypeCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumChannelType[](PnEnumChannelTypeCollection values)
        {
            // Converting back keeps null distinct from empty, unlike the implicit operator above.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone is built independently and only returned once all entries are in place.
            PnEnumChannelTypeCollection clone = new PnEnumChannelTypeCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Copies are appended in source order, one TypeUtils.Clone call per entry.
                clone.Add((PnEnumChannelType)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumDeviceStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumDeviceStateCollection : List<PnEnumDeviceState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumDeviceStateCollection()
        {
        }

        /// <remarks />
        public PnEnumDeviceStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumDeviceStateCollection(IEnumerable<PnEnumDeviceState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumDeviceStateCollection(PnEnumDeviceState[] values)
        {
            // A null array becomes an empty PnEnumDeviceStateCollection, so the result is always
            // safe to enumerate.
            if (values != null)
            {
                return new PnEnumDeviceStateCollection(values);
            }

            return new PnEnumDeviceStateCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumDeviceState[](PnEnumDeviceStateCollection values)
        {
            if (values != null)
            {
                // ToArray gives a snapshot with one slot per entry, in list order.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // With an empty source the loop never runs and the empty clone is returned as is.
            PnEnumDeviceStateCollection clone = new PnEnumDeviceStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each entry's copy is cast to PnEnumDeviceState before Add, as the list is typed
                // to that element.
                clone.Add((PnEnumDeviceState)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumLinkStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumLinkStateCollection : List<PnEnumLinkState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumLinkStateCollection()
        {
        }

        /// <remarks />
        public PnEnumLinkStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumLinkStateCollection(IEnumerable<PnEnumLinkState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumLinkStateCollection(PnEnumLinkState[] values)
        {
            // Only the null case differs; a zero-length array also gives an empty list, through
            // the copying constructor.
            if (values != null)
            {
                return new PnEnumLinkStateCollection(values);
            }

            return new PnEnumLinkStateCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumLinkState[](PnEnumLinkStateCollection values)
        {
            // A caller holding a null collection gets null back and must handle it.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Preallocating Count matches the number of Add calls the loop makes.
            PnEnumLinkStateCollection clone = new PnEnumLinkStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The cast requires TypeUtils.Clone to return a PnEnumLinkState for each entry.
                clone.Add((PnEnumLinkState)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumModuleStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumModuleStateCollection : List<PnEnumModuleState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumModuleStateCollection()
        {
        }

        /// <remarks />
        public PnEnumModuleStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumModuleStateCollection(IEnumerable<PnEnumModuleState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumModuleStateCollection(PnEnumModuleState[] values)
        {
            // The implicit operator never returns null, whatever array it is given.
            if (values != null)
            {
                return new PnEnumModuleStateCollection(values);
            }

            return new PnEnumModuleStateCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumModuleState[](PnEnumModuleStateCollection values)
        {
            if (values != null)
            {
                // The returned array's length equals the list's Count at the time of the call.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone list is sized from this list's Count before any entry is copied.
            PnEnumModuleStateCollection clone = new PnEnumModuleStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Entries are copied one at a time, so the clone keeps this list's ordering and
                // duplicates.
                clone.Add((PnEnumModuleState)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumPortStateCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumPortStateCollection : List<PnEnumPortState>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumPortStateCollection()
        {
        }

        /// <remarks />
        public PnEnumPortStateCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumPortStateCollection(IEnumerable<PnEnumPortState> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumPortStateCollection(PnEnumPortState[] values)
        {
            // Null input maps to an empty PnEnumPortStateCollection rather than to null.
            if (values != null)
            {
                return new PnEnumPortStateCollection(values);
            }

            return new PnEnumPortStateCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumPortState[](PnEnumPortStateCollection values)
        {
            // The null check is what separates this result from the implicit direction, which
            // never yields null.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Capacity equals Count, so for 6 entries storage for 6 is allocated once.
            PnEnumPortStateCollection clone = new PnEnumPortStateCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each copy is cast to PnEnumPortState and appended at the next index.
                clone.Add((PnEnumPortState)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumSubmoduleAddInfoCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumSubmoduleAddInfoCollection : List<PnEnumSubmoduleAddInfo>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumSubmoduleAddInfoCollection()
        {
        }

        /// <remarks />
        public PnEnumSubmoduleAddInfoCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumSubmoduleAddInfoCollection(IEnumerable<PnEnumSubmoduleAddInfo> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumSubmoduleAddInfoCollection(PnEnumSubmoduleAddInfo[] values)
        {
            // An array of PnEnumSubmoduleAddInfo is copied into a fresh list; null becomes an
            // empty list.
            if (values != null)
            {
                return new PnEnumSubmoduleAddInfoCollection(values);
            }

            return new PnEnumSubmoduleAddInfoCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumSubmoduleAddInfo[](PnEnumSubmoduleAddInfoCollection values)
        {
            // Round trip of a non-null array returns a new array with the same entries in the same
            // order.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone is constructed with capacity Count and starts with no entries.
            PnEnumSubmoduleAddInfoCollection clone = new PnEnumSubmoduleAddInfoCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Every entry passes through TypeUtils.Clone before being added, so the clone
                // holds no references taken directly from this list's slots.
                clone.Add((PnEnumSubmoduleAddInfo)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumSubmoduleARInfoCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumSubmoduleARInfoCollection : List<PnEnumSubmoduleARInfo>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumSubmoduleARInfoCollection()
        {
        }

        /// <remarks />
        public PnEnumSubmoduleARInfoCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumSubmoduleARInfoCollection(IEnumerable<PnEnumSubmoduleARInfo> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumSubmoduleARInfoCollection(PnEnumSubmoduleARInfo[] values)
        {
            // The implicit operator treats null and an empty array alike: both yield an empty
            // collection.
            if (values != null)
            {
                return new PnEnumSubmoduleARInfoCollection(values);
            }

            return new PnEnumSubmoduleARInfoCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumSubmoduleARInfo[](PnEnumSubmoduleARInfoCollection values)
        {
            // The explicit operator keeps the null and empty cases apart, returning null only for
            // a null collection.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // A clone of an empty PnEnumSubmoduleARInfoCollection is a new empty collection, not
            // this instance.
            PnEnumSubmoduleARInfoCollection clone = new PnEnumSubmoduleARInfoCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The loop runs Count times, appending each cloned entry in source order.
                clone.Add((PnEnumSubmoduleARInfo)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnEnumSubmoduleIdentInfoCollection Class
    /// <remarks />
    [CollectionDataContract]
    public class PnEnumSubmoduleIdentInfoCollection : List<PnEnumSubmoduleIdentInfo>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnEnumSubmoduleIdentInfoCollection()
        {
        }

        /// <remarks />
        public PnEnumSubmoduleIdentInfoCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnEnumSubmoduleIdentInfoCollection(IEnumerable<PnEnumSubmoduleIdentInfo> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnEnumSubmoduleIdentInfoCollection(PnEnumSubmoduleIdentInfo[] values)
        {
            // This last enumerated wrapper follows the same rule: null arrays become empty lists.
            if (values != null)
            {
                return new PnEnumSubmoduleIdentInfoCollection(values);
            }

            return new PnEnumSubmoduleIdentInfoCollection();
        }

        /// <remarks />
        public static explicit operator PnEnumSubmoduleIdentInfo[](PnEnumSubmoduleIdentInfoCollection values)
        {
            // The returned array is independent of the collection after the call.
            if (values != null)
            {
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // Sizing the clone by Count keeps it from regrowing during the copy.
            PnEnumSubmoduleIdentInfoCollection clone = new PnEnumSubmoduleIdentInfoCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // The cast back to PnEnumSubmoduleIdentInfo depends on the type TypeUtils.Clone
                // returns for each entry.
                clone.Add((PnEnumSubmoduleIdentInfo)TypeUtils.Clone(this[ii]));
            }

            return clone;
        }
        #endregion
    }
    #endregion

    #region PnOptionSetDeviceRole Class
    /// <remarks />
    [DataContract(Namespace = "http://opcfoundation.org/UA/PROFINET/Types.xsd")]
    public class PnOptionSetDeviceRole : OptionSet
    {
        #region Constructors
        /// <remarks />
        public PnOptionSetDeviceRole()
        {
            // Allocates Value and ValidBits before any property access; Flags and SetValidBits
            // index element 0 and need both arrays to exist.
            Initialize();
        }

        /// <summary>
        /// The data contract serializer builds objects without running constructors, so this hook
        /// repeats the allocation before incoming members are assigned; values read from the stream
        /// then replace these defaults.
        /// </summary>
        [OnDeserializing]
        private void Initialize(StreamingContext context)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by both construction paths so that a new instance and a deserialized one start
        /// from the same one-byte state.
        /// </summary>
        private void Initialize()
        {
            // One byte holds the whole flag set, so Flags values must fit in 8 bits; the setter's
            // byte cast drops any higher bits.
            Value = new byte[1];
            ValidBits = new byte[1];
            // The default mask is set only here; SetValidBits and SetInvalidBits later replace it
            // whole rather than combining with it.
            ValidBits[0] = 31;
        }
        #endregion

        #region Public Properties
        /// <remarks />
        public PnOptionSetDeviceRoleFlags Flags
        {
            get
            {
                // Reads the byte straight from Value without masking by ValidBits, so bits outside
                // the valid mask still appear in the result.
                return (PnOptionSetDeviceRoleFlags)Value[0];
            }

            set
            {
                // Overwrites the whole byte; to set one more flag, combine with the current Flags
                // first: with 0x01 stored, assigning Flags | (PnOptionSetDeviceRoleFlags)0x02
                // stores 0x03.
                Value[0] = (byte)value;
            }
        }
        #endregion

        #region Overridden Methods
        /// <remarks />
        public virtual void Apply(PnOptionSetDeviceRole other)
        {
            // This type adds no members, so applying another instance does exactly what the base
            // Apply does with it.
            base.Apply(other);
        }

        /// <remarks />
        public void SetValidBits(PnOptionSetDeviceRoleFlags flags)
        {
            // Replaces the mask instead of OR-ing into it: after
            // SetValidBits((PnOptionSetDeviceRoleFlags)0x04) only the 0x04 bit is marked valid.
            ValidBits[0] = (byte)flags;
        }

        /// <remarks />
        public void SetInvalidBits(PnOptionSetDeviceRoleFlags flags)
        {
            // The bitwise complement is computed as an int and cut back to a byte; passing 0x03
            // gives ~3, which becomes 0xFC, marking every bit except the two low ones valid.
            PnOptionSetDeviceRoleFlags complement = (PnOptionSetDeviceRoleFlags)(byte)(~(byte)flags);
            // Routing through SetValidBits means this call too discards the previous mask
            // entirely.
            SetValidBits(complement);
        }

        /// <remarks />
        public override ExpandedNodeId TypeId
        {
            // Returns the identifier from the DataTypeIds table, so the encoding layer resolves
            // this instance to its own data type rather than to the base option set.
            get { return DataTypeIds.PnOptionSetDeviceRole; }
        }

        /// <remarks />
        public override ExpandedNodeId BinaryEncodingId
        {
            // Identifies the binary encoding node used when this value is written in binary form.
            get { return ObjectIds.PnOptionSetDeviceRole_Encoding_DefaultBinary; }
        }

        /// <remarks />
        public override ExpandedNodeId XmlEncodingId
        {
            // Identifies the XML encoding node, the counterpart of the binary identifier above.
            get { return ObjectIds.PnOptionSetDeviceRole_Encoding_DefaultXml; }
        }

        /// <remarks />
        public override void Encode(IEncoder encoder)
        {
            // All data is written by the base call; the namespace push and pop that follow bracket
            // no fields of this type, so Encode and Decode mirror each other.
            base.Encode(encoder);

            encoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");

            // Pops the namespace pushed above, leaving the encoder's namespace as the caller set
            // it.
            encoder.PopNamespace();
        }

        /// <remarks />
        public override void Decode(IDecoder decoder)
        {
            // Decoding follows the same order as Encode, base content first and then the namespace
            // bracket, so the read sequence matches what Encode writes.
            base.Decode(decoder);
            decoder.PushNamespace("http://opcfoundation.org/UA/PROFINET/Types.xsd");

            // Restores the decoder's namespace to what it was before the push.
            decoder.PopNamespace();
        }

        /// <remarks />
        public override bool IsEqual(IEncodeable encodeable)
        {
            // The same reference is equal without any content comparison.
            if (Object.ReferenceEquals(this, encodeable))
            {
                return true;
            }

            // The as cast yields null both for null input and for objects of an unrelated type,
            // and either case returns false below.
            PnOptionSetDeviceRole value = encodeable as PnOptionSetDeviceRole;

            if (value == null)
            {
                return false;
            }

            // Content comparison is left to the base, as this type holds no state beyond what
            // OptionSet carries.
            if (!base.IsEqual(encodeable))
            {
                return false;
            }

            return true;
        }

        /// <remarks />
        public override object Clone()
        {
            // Callers still receive object; the cast checks that the base copy is of this
            // option-set type.
            return (PnOptionSetDeviceRole)base.Clone();
        }
        #endregion
    }
    #endregion

    #region PnOptionSetDeviceRoleCollection Class
    /// <remarks />
    [CollectionDataContract(Name = "ListOfPnOptionSetDeviceRole", Namespace = "http://opcfoundation.org/UA/PROFINET/", ItemName = "PnOptionSetDeviceRole")]
    public class PnOptionSetDeviceRoleCollection : List<PnOptionSetDeviceRole>, ICloneable
    {
        #region Constructors
        /// <remarks />
        public PnOptionSetDeviceRoleCollection()
        {
        }

        /// <remarks />
        public PnOptionSetDeviceRoleCollection(int capacity) : base(capacity)
        {
        }

        /// <remarks />
        public PnOptionSetDeviceRoleCollection(IEnumerable<PnOptionSetDeviceRole> collection) : base(collection)
        {
        }
        #endregion

        #region Static Operators
        /// <remarks />
        public static implicit operator PnOptionSetDeviceRoleCollection(PnOptionSetDeviceRole[] values)
        {
            // Unlike the enumerated wrappers, this one has an explicit contract name, namespace
            // and item name in its attribute, so its serialized element names are fixed rather
            // than derived from the class; conversion behaves the same, with null becoming an
            // empty list.
            if (values != null)
            {
                return new PnOptionSetDeviceRoleCollection(values);
            }

            return new PnOptionSetDeviceRoleCollection();
        }

        /// <remarks />
        public static explicit operator PnOptionSetDeviceRole[](PnOptionSetDeviceRoleCollection values)
        {
            // Null stays null here, while any list instance, even an empty one, yields an array.
            if (values != null)
            {
                // The new array holds the same option-set references as the list; only the array
                // itself is new.
                return values.ToArray();
            }

            return null;
        }
        #endregion

        #region ICloneable Members
        /// <remarks />
        public object Clone()
        {
            // The clone is preallocated to Count, so a list of 2 option sets yields a clone
            // created with capacity 2.
            PnOptionSetDeviceRoleCollection clone = new PnOptionSetDeviceRoleCollection(Count);

            for (int ii = 0; ii < Count; ii++)
            {
                // Each option set is passed through TypeUtils.Clone and cast back, so the clone's
                // entries are not the source list's references.
                clone.Add((PnOptionSetDeviceRole)TypeUtils.Clone(this[ii]));
            }

            // The finished clone has the same count and order as this list and is returned as
            // object for ICloneable.
            return clone;
        }
        #endregion
    }
    #endregion
}
