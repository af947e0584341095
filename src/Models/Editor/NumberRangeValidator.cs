using Newtonsoft.Json;
using System;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Validates min - max range of numbers
    /// </summary>
    public class NumberRangeValidator : ValidatorBase
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is integer.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is integer; otherwise, <c>false</c>.
        /// </value>
        public bool IsInteger { get; set; }
        /// <summary>
        /// Gets or sets the min.
        /// </summary>
        /// <value>The min.</value>
        public double Min { get; set; }
        /// <summary>
        /// Gets or sets the max.
        /// </summary>
        /// <value>The max.</value>
        public double Max { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberRangeValidator"/> class.
        /// </summary>
        public NumberRangeValidator()
        {
            // ValidatorBase.Type has no JsonProperty rename, so this value is written under "Type"
            // rather than "$jsType" as for editors and renderers. Min and Max both start at 0.
            Type = "brimerel.uxlib.validators.NumberRangeValidator";
        }
    }
}
