namespace Newtonsoft.Json.ObservableSupport
{
    /// <summary>
    /// The action that caused the change in the underlying collection. 
    /// </summary>
    public enum NotifyCollectionChangedAction
    {
        /// <summary>
        /// An item was added in a collection.
        /// </summary>
        Add,

        /// <summary>
        /// An item was removed from a collection.
        /// </summary>
        Remove,

        /// <summary>
        /// An item was replaced in a collection.
        /// </summary>
        Replace,

        /// <summary>
        /// An item was moved within a collection.
        /// </summary>
        Move,

        /// <summary>
        /// The contents of the collection changed dramatically.
        /// </summary>
        Reset
    }
}
