using Newtonsoft.Json;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Represents a base renderer that supports JSON
    /// definitions for serialization.
    /// </summary>
    public abstract class RendererBase
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [JsonProperty(PropertyName = "$jsType")]
        public string Type { get; set; }
    }
}
