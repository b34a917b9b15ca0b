namespace Landalia.Reactive.MergeChanges
{
    /// <summary>
    /// How an element changed between two successive states.
    /// </summary>
    public enum ChangeType
    {
        None,
        Add,
        Update,
        Delete
    }
}
