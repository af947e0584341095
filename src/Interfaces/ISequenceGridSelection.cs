namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    using System.Collections.Generic;

    /// <summary>
    /// An interface that represents a Selection in Sequence Editor
    /// </summary>
    public interface ISequenceGridSelection
    {
        /// <summary>
        /// Gets or sets the item Index of starting point of the selection
        /// </summary>
        int StartItemIndex { get; set; }

        /// <summary>
        /// Gets or sets the item Index of ending point of the selection
        /// </summary>
        int EndItemIndex { get; set; }

        /// <summary>
        /// Gets or sets Column Index of starting point of the selection
        /// </summary>
        int StartColumnIndex { get; set; }

        /// <summary>
        /// Gets or sets Column Index of ending point of the selection
        /// </summary>
        int EndColumnIndex { get; set; }

        /// <summary>
        /// Gets or sets number of samples selected
        /// </summary>
        int SelectedItemCount { get; set; }

        /// <summary>
        /// Gets or sets selected columns with dictionary of index and concept pairs in the selection
        /// </summary>
        IDictionary<int, string> SelectedColumns { get; set; }
    }
}
