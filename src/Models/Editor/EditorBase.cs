using Newtonsoft.Json;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Represents an editor that supports JSON
    /// definitions for serialization.
    /// </summary>
    public abstract class EditorBase
    {
        /// <summary>
        /// Gets or sets the type of the editor.
        /// </summary>
        /// <value>The type.</value>
        [JsonProperty(PropertyName = "$jsType")]
        public string Type { get; set; }
    }
}
