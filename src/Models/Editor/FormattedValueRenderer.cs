using Newtonsoft.Json;
using System;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Renders a value using a format string
    /// </summary>
    public class FormattedValueRenderer : RendererBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormattedValueRenderer"/> class.
        /// </summary>
        public FormattedValueRenderer()
        {
            // Sets the $jsType value written from RendererBase.Type, which names this renderer in
            // the JSON; Format, Suffix and SuffixStyle start null.
            Type = "brimerel.uxlib.renderers.FormattedValueRenderer";
        }

        /// <summary>
        /// Gets or sets the format string to be use for rendering.
        /// </summary>
        /// <value>The format string.</value>
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the suffix.
        /// </summary>
        /// <value>The suffix.</value>
        public string Suffix { get; set; }

        /// <summary>
        /// Gets or sets the suffix style.
        /// </summary>
        /// <value>The suffix style.</value>
        public string SuffixStyle { get; set; }
    }
}
