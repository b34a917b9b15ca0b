/*
 * Four enumerations; Interpreters, EditModes and SourceTypes use -1 for None, so their first real
 * member is 0.
 */
using System;

namespace Landalia.SynchronizeOperateSrc
{
    public enum CodeTypes
    {
        Unknown,
        Source,
        Data,
        RawSource,
        RawData,
        Text
    }

    public enum Interpreters
    {
        None = -1,
        Submit,
        Robot
    }

    public enum EditModes
    {
        None = -1,
        FullEdit,
        /// <summary>
        /// Explicit 2 leaves 1 unused; ReadOnly follows as 3.
        /// </summary>
        ProCor = 2,
        ReadOnly
    }

    public enum SourceTypes
    {
        None = -1,
        Src,
        Sub
    }
}
