namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    /// <summary>
    /// An enumeration defining all of the fundamental sequence column concepts.
    /// </summary>
    public enum Concepts
    {
        /// <summary>
        /// Type of the sample.
        /// </summary>
        SampleType = 0x00,

        /// <summary>
        /// Name of the raw file.
        /// </summary>
        RawFileName = 0x01,

        /// <summary>
        /// Sample identifier.
        /// </summary>
        SampleId = 0x02,

        /// <summary>
        /// The raw data file output path.
        /// </summary>
        Path = 0x03,

        /// <summary>
        /// File name and path of the instrument control method.
        /// </summary>
        InstrumentMethodFile = 0x04,

        /// <summary>
        /// File name and path of the processing method.
        /// </summary>
        ProcessingMethodFile = 0x05,

        /// <summary>
        /// The vial position within the current autosampler.
        /// </summary>
        VialPosition = 0x06,

        /// <summary>
        /// The injection volume.
        /// </summary>
        InjectionVolume = 0x07,

        /// <summary>
        /// Calibration level.
        /// </summary>
        CalibrationLevel = 0x08,

        /// <summary>
        /// Sample weight.
        /// </summary>
        SampleWeight = 0x09,

        /// <summary>
        /// Sample Volume
        /// </summary>
        SampleVolume = 0x0A,

        /// <summary>
        /// Internal standard amount.
        /// </summary>
        IstdAmount = 0x0B,

        /// <summary>
        /// Dilution Factor.
        /// </summary>
        DilutionFactor = 0x0C,

        /// <summary>
        /// The first user label.
        /// </summary>
        UserLabel1 = 0x0D,

        /// <summary>
        /// The second user label.
        /// </summary>
        UserLabel2 = 0x0E,

        /// <summary>
        /// The third user label.
        /// </summary>
        UserLabel3 = 0x0F,

        /// <summary>
        /// The fourth user label.
        /// </summary>
        UserLabel4 = 0x10,

        /// <summary>
        /// The fifth user label.
        /// </summary>
        UserLabel5 = 0x11,

        /// <summary>
        /// The comment.
        /// </summary>
        Comment = 0x12,

        /// <summary>
        /// Sample name.
        /// </summary>
        SampleName = 0x13,

        /// <summary>
        /// The calibration file.
        /// </summary>
        CalibrationFile = 0x14,

        /// <summary>
        /// The type of the bracket.
        /// </summary>
        BracketType = 0x03E9,

        /// <summary>
        /// The tray configuration.
        /// </summary>
        TrayConfiguration = 0x03EA,

        /// <summary>
        /// Date when the sequence creation was done.
        /// </summary>
        Created = 0x03EB,

        /// <summary>
        /// Last date when sequence was edited.
        /// </summary>
        LastEdited = 0x03EC,

        /// <summary>
        /// The last user who made changes to sequence.
        /// </summary>
        LastSavedby = 0x03ED,

        /// <summary>
        /// Additional description for sequence
        /// </summary>
        Description = 0x3EE,

        /// <summary>
        /// Keep count of the number of times the sequence has been saved.
        /// </summary>
        NumberofSaves = 0x03EF,
    }
}
