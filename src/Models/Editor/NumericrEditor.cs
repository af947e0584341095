using Newtonsoft.Json;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Editor for numeric values
    /// </summary>
    public class NumericrEditor : EditorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NumericrEditor"/> class.
        /// </summary>
        public NumericrEditor()
        {
            // The type string says NumberEditor although the class is named NumericrEditor. Unless
            // a caller sets them, Min, Max and Step all stay 0, and Format and PlaceHolder stay
            // null.
            Type = "brimerel.uxlib.editors.NumberEditor";
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum.</value>
        public double Min { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum.</value>
        public double Max { get; set; }

        /// <summary>
        /// Gets or sets the step used by the editor.
        /// </summary>
        /// <value>The step.</value>
        public double Step { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show spinner].
        /// </summary>
        /// <value><c>true</c> if [show spinner]; otherwise, <c>false</c>.</value>
        public bool ShowSpinner { get; set; }

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the place holder.
        /// </summary>
        /// <value>The place holder.</value>
        public string PlaceHolder { get; set; }
    }
}
