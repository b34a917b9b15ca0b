/*
 * Decides whether two data points have the same configured content, comparing the serialized
 * fields plus BrowsePath, which comes from the folder info when one is set. The shared Default
 * instance serves as the comparer for sets and lookups.
 */
using System;
using System.Collections.Generic;

namespace TorteRen.Framework.Components.DataSource.JsonDataSet.Configuration
{
    // Compares the configured content of two data points; timestamps and file paths are left out.
    public class DataPointEquality : IEqualityComparer<DataPoint>
    {
        public static readonly DataPointEquality Default = new DataPointEquality();

        public bool Equals(DataPoint x, DataPoint y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null || y is null)
            {
                return false;
            }

            // Url is compared with the Uri equality operator, so two distinct Uri objects for the
            // same address count as equal.
            return x.Id == y.Id && x.Value == y.Value && x.DataType == y.DataType && x.Url == y.Url &&
                   x.Description == y.Description && x.MinSampleTime == y.MinSampleTime && x.SystemName == y.SystemName &&
                   x.WriteAble == y.WriteAble && x.PushMode == y.PushMode && x.BrowsePath == y.BrowsePath;
        }

        /// <summary>
        /// Only fields also compared in Equals feed the hash, so two points that Equals accepts
        /// always get the same hash code.
        /// </summary>
        public int GetHashCode(DataPoint obj) => HashCode.Combine(obj.Id, obj.Value, obj.Url, obj.BrowsePath);
    }
}
