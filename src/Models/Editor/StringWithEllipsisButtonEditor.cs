using Newtonsoft.Json;
using System;
using BrimerelFisher.Xcalibur.Sequence.Api.Internals;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Implementation of a string editor with ellipsis button
    /// </summary>
    public class StringWithEllipsisButtonEditor : EditorBase
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="StringWithEllipsisButtonEditor"/> class.
        /// </summary>
        public StringWithEllipsisButtonEditor()
        {
            // Sets the type name; OnButtonClick is emitted raw, not quoted, so whatever it holds
            // must parse at the receiving end as written.
            Type = "brimerel.uxlib.editors.StringWithEllipsisButtonEditor";
        }

        /// <summary>
        /// Gets or sets the on button click.
        /// </summary>
        /// <value>The on button click.</value>
        [JsonConverter(typeof(RawJsonConverter))]
        public string OnButtonClick { get; set; }
    }
}
