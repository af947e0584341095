// Stand-in for the host's data library BrimerelFisher.CommonCore.Data, which cannot be had:
// only the types and members that the sequence editor API uses.
using System;

namespace BrimerelFisher.CommonCore.Data.Business
{
    /// <summary>
    /// The type of a sample in a sequence.
    /// </summary>
    public enum SampleType
    {
        Unknown = 0,
        QC,
        StdClbr,
        StdBracket,
        StdBracketStart,
        StdBracketEnd,
        Program
    }

    /// <summary>
    /// The state of a sample's barcode.
    /// </summary>
    public enum BarcodeStatusType
    {
        NotRead = 0
    }

    /// <summary>
    /// The bracketing of a sequence.
    /// </summary>
    public enum BracketType
    {
        Unspecified = 0
    }

    /// <summary>
    /// One sample (row) of a sequence.
    /// </summary>
    public class SampleInformation
    {
        public SampleType SampleType { get; set; }
        public string Barcode { get; set; }
        public BarcodeStatusType BarcodeStatus { get; set; }
        public string CalibrationFile { get; set; }
        public string CalibrationLevel { get; set; }
        public string Comment { get; set; }
        public double DilutionFactor { get; set; }
        public double InjectionVolume { get; set; }
        public string InstrumentMethodFile { get; set; }
        public double IstdAmount { get; set; }
        public string Path { get; set; }
        public string ProcessingMethodFile { get; set; }
        public string RawFileName { get; set; }
        public int RowNumber { get; set; }
        public string SampleId { get; set; }
        public string SampleName { get; set; }
        public double SampleVolume { get; set; }
        public double SampleWeight { get; set; }
        /// <summary>
        /// One text for each of the five user labels.
        /// </summary>
        public string[] UserText { get; set; } = new string[5];
        public string Vial { get; set; }
    }
}

namespace BrimerelFisher.CommonCore.Data.Interfaces
{
    using BrimerelFisher.CommonCore.Data.Business;

    /// <summary>
    /// The layout and settings of a sequence.
    /// </summary>
    public interface ISequenceInfo
    {
        BracketType Bracket { get; }
        string TrayConfiguration { get; }

        /// <summary>
        /// The width of each column, indexed by column concept (0 to 20).
        /// </summary>
        short[] ColumnWidth { get; }

        /// <summary>
        /// The position of each column, indexed by column concept (0 to 20).
        /// </summary>
        short[] TypeToColumnPosition { get; }
    }

    /// <summary>
    /// Changes the settings of a sequence.
    /// </summary>
    public interface ISequenceInfoEdit
    {
        BracketType Bracket { get; set; }
        string TrayConfiguration { get; set; }
    }
}
