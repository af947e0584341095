namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Implementation of a string editor
    /// </summary>
    public class StringEditor : EditorBase
    {
        /// <summary>
        /// Gets or sets the length of the minimum.
        /// </summary>
        /// <value>The length of the minimum.</value>
        public int MinLength { get; set; }
        /// <summary>
        /// Gets or sets the length of the maximum.
        /// </summary>
        /// <value>The length of the maximum.</value>
        public int MaxLength { get; set; }
    }
}
