using System.Collections.Generic;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Represents a sequence item type, along with it's definition.
    /// </summary>
    public class SequenceItemType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceItemType"/> class.
        /// </summary>
        public SequenceItemType()
        {
            // Starts as an empty list of column definitions so columns can be added directly; the
            // setter may still replace it, null included.
            Properties = new List<ColumnDefinition>();
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IList<ColumnDefinition> Properties { get; set; }
    }
}
