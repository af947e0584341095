using Newtonsoft.Json;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Choices in a choices list.
    /// </summary>
    public class Choice
    {
        /// <summary>
        /// Gets or sets a field for the value.
        /// </summary>
        public string Display { get; set; }
        
        /// <summary>
        /// Gets or sets the value for the specified display.
        /// </summary>
        public object Value { get; set; }
    }
}
