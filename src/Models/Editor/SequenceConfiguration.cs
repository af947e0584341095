using System.Collections.Generic;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Sequence configuration that depicts sample/calibration/qc and other sequence items
    /// along with their column definitions.
    /// </summary>
    public class SequenceConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SequenceConfiguration"/> class.
        /// </summary>
        public SequenceConfiguration()
        {
            // Starts empty so a new configuration has a list to add item types to; the setter may
            // still replace it, null included.
            SequenceItemTypes = new List<SequenceItemType>();
        }

        /// <summary>
        /// Gets or sets the sequence item types.
        /// </summary>
        /// <value>The sequence item types.</value>
        public IList<SequenceItemType> SequenceItemTypes { get; set; }
    }
}
