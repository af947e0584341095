using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Base class for providing definitions
    /// </summary>
    public abstract class ChoiceProviderBase
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [JsonProperty(PropertyName = "$jsType")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow add new choices].
        /// </summary>
        /// <value><c>true</c> if [allow add new choices]; otherwise, <c>false</c>.</value>
        public bool CanAddItem { get; set; }

        /// <summary>
        /// Gets or sets the name of the value member.
        /// </summary>
        /// <value>The name of the value member.</value>
        public string ValueMemberName { get; set; }

        /// <summary>
        /// Gets or sets the name of the display member.
        /// </summary>
        /// <value>The name of the display member.</value>
        public string DisplayMemberName { get; set; }

        /// <summary>
        /// Gets or sets the choices.
        /// </summary>
        /// <value>The choices.</value>
        public IList<Choice> Choices { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceProviderBase"/> class.
        /// </summary>
        public ChoiceProviderBase()
        {
            // Starts with an empty list so callers can add choices straight away and a provider
            // with none serializes its choices as an empty array; the setter can still replace the
            // list, null included.
            Choices = new List<Choice>();
        }
    }
}
