/*
 * Splits items into consecutive arrays of a fixed size, with the last array holding any remainder,
 * for batch processing.
 */
using System.Collections.Generic;
using System.Linq;

namespace TorteRen.Core.Enumerable
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T[]> GetChunks<T>(this T[] items, int chunkSize)
        {
            // Up to chunkSize items return the input array itself as the single chunk, and an
            // empty array gives one empty chunk.
            if (items.Length <= chunkSize)
            {
                return new [] { items };
            }

            // For 10 items of size 4, DivRem gives 2 full chunks and rest 2, so the chunks hold 4,
            // 4 and 2 items.
            int noFullChunks = System.Math.DivRem(items.Length, chunkSize, out int rest);
            var chunks = rest == 0 ? new T[noFullChunks][] : new T[noFullChunks + 1][];
            int chunkIndex = 0;
            int itemIndex = 0;

            chunks[chunkIndex] = new T[chunkSize];
            foreach (var item in items)
            {
                chunks[chunkIndex][itemIndex++] = item;
                if (itemIndex == chunkSize && chunkIndex < chunks.Length - 1)
                {
                    chunkIndex++;
                    chunks[chunkIndex] = new T[chunkIndex < noFullChunks ? chunkSize : rest];
                    itemIndex = 0;
                }
            }

            return chunks;
        }

        public static IEnumerable<T[]> GetChunks<T>(this IEnumerable<T> items, int chunkSize)
        {
            return (items as T[] ?? items.ToArray()).GetChunks(chunkSize);
        }
    }
}
