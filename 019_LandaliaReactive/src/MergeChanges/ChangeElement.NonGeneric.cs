namespace Landalia.Reactive.MergeChanges
{
    /// <summary>
    /// The change part of a ChangeElement&lt;T&gt;, readable without knowing T.
    /// </summary>
    public abstract class ChangeElement
    {
        protected ChangeElement(ChangeType change)
        {
            Change = change;
        }

        public ChangeType Change { get; }
    }
}
