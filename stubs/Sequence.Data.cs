// Stand-in for the host's library BrimerelFisher.Xcalibur.Sequence.Data, which cannot be had:
// a sequence held in memory, with only the members that the sequence editor API uses.
using System;
using System.Collections.Generic;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.Interfaces;

namespace BrimerelFisher.Xcalibur.Sequence.Data
{
    /// <summary>
    /// A sequence: its settings, its history and its samples.
    /// </summary>
    public interface ISequenceData
    {
        ISequenceInfo Info { get; }
        DateTime CreatedDate { get; set; }
        DateTime ModifiedDate { get; set; }
        string LastSavedby { get; set; }
        string Description { get; set; }
        int NumberofSaves { get; set; }
        string SequenceFileName { get; }
        void SetSequenceFileName(string fileName);
        IList<SampleInformation> Samples { get; }
    }

    /// <summary>
    /// Creates sequences.
    /// </summary>
    public class SequenceFactory
    {
        /// <summary>
        /// The number of column concepts (see Concepts).
        /// </summary>
        private const int ColumnCount = 21;

        public static SequenceFactory Instance { get; } = new SequenceFactory();

        public ISequenceData CreateSequenceData()
        {
            return new SequenceData();
        }

        private class SequenceInfo : ISequenceInfo, ISequenceInfoEdit
        {
            public BracketType Bracket { get; set; }
            public string TrayConfiguration { get; set; }
            public short[] ColumnWidth { get; } = new short[ColumnCount];
            public short[] TypeToColumnPosition { get; } = new short[ColumnCount];
        }

        private class SequenceData : ISequenceData
        {
            public ISequenceInfo Info { get; } = new SequenceInfo();
            public DateTime CreatedDate { get; set; }
            public DateTime ModifiedDate { get; set; }
            public string LastSavedby { get; set; }
            public string Description { get; set; }
            public int NumberofSaves { get; set; }
            public string SequenceFileName { get; private set; }
            public IList<SampleInformation> Samples { get; } = new List<SampleInformation>();

            public void SetSequenceFileName(string fileName)
            {
                SequenceFileName = fileName;
            }
        }
    }
}
