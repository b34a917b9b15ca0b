using System;
using Landalia.Reactive.MergeChanges;

namespace Landalia.Reactive.MergeChanges
{
    /// <summary>
    /// A class representing an element of type T with a change stage.
    /// </summary>
    /// <typeparam name="T"> Type of element </typeparam>
    public class ChangeElement<T> : ChangeElement, IEquatable<ChangeElement<T>>
    {
        /// <summary>
        /// The actual element.
        /// </summary>
        public T Data { get; }

        /// <summary>
        /// Creates a new change element with a change flag.
        /// </summary>
        /// <param name="data"> the element </param>
        /// <param name="changeType"> the change to the element </param>
        public ChangeElement(T data, ChangeType changeType) : base(changeType)
        {
            Data = data;
        }

        /// <inheritdoc/>
        public bool Equals(ChangeElement<T> other)
        {
            if (other == null) { return false; }

            if (this == other) { return true; }

            return Object.Equals(Data, other.Data) && Change == other.Change;
        }

        public override bool Equals(Object obj)
        {
            // Null, other types and a ChangeElement of a different T all cast to null here, so
            // they compare unequal.
            return Equals(obj as ChangeElement<T>);
        }

        public override int GetHashCode()
        {
            // Hashes Data and Change together to match Equals; the tuple hash also copes with null
            // Data.
            return (Data, Change).GetHashCode();
        }

        public override string ToString()
        {
            // Doubled braces emit literal braces, so the output reads {data : change}.
            return $"{{{Data} : {Change}}}";
        }
    }
}
