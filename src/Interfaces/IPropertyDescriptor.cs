namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    /// <summary>
    /// An interface, that describes the sequence property.
    /// </summary>
    public interface IPropertyDescriptor
    {
        /// <summary>
        /// Gets the internal name of the property.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the string, that represents the concept identifier (e.g. "SampleType").
        /// </summary>
        string ConceptId { get; }

        /// <summary>
        /// Gets the display name fo the property
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the data type of the property.
        /// </summary>
        string DataType { get; }

        /// <summary>
        /// Gets the default value of the property.
        /// </summary>
        object DefaultValue { get; }

        /// <summary>
        /// Gets a value indicating whether
        /// the property should be visible.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets a value indicating whether the property is required.
        /// </summary>
        bool Required { get; }

        /// <summary>
        /// Gets a string, containing the format of the property value.
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Gets the width of the data grid column.
        /// </summary>
        int Width { get; }
    }
}
