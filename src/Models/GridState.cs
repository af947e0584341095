namespace BrimerelFisher.Xcalibur.Sequence.Api.Models
{
    /// <summary>
    /// Represents the state of a grid
    /// </summary>
    public class GridState
    {
        /// <summary>
        /// Gets or sets a value indicating whether the grid is in a modified state.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is modified; otherwise, <c>false</c>.
        /// </value>
        public bool IsModified { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether an undo operation can be performed on the grid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a grid can undo; otherwise, <c>false</c>.
        /// </value>
        public bool CanUndo { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether an redo operation can be performed on the grid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is a grid can redo; otherwise, <c>false</c>.
        /// </value>
        public bool CanRedo { get; set; }
        /// <summary>
        /// Gets or sets the last undo operation that occurred.
        /// </summary>
        /// <value>
        /// The last undo operation.
        /// </value>
        public string LastUndoOperation { get; set; }

        /// <summary>
        /// Gets or sets the number of rows in the grid
        /// </summary>
        /// <value>
        /// The number of rows in the grid.
        /// </value>
        public int ItemCount { get; set; }
    }
}
