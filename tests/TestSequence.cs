using System;
using System.Collections.Generic;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.Interfaces;
using BrimerelFisher.Xcalibur.Sequence.Data;
using Xunit;

// Convert and ConvertColumnsToConfiguration write their JSON into the working folder: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrimerelFisher.Xcalibur.Sequence.Api.Tests
{
    /// <summary>
    /// The host's side: a sequence and the callbacks that the host hands to the library.
    /// </summary>
    internal static class TestSequence
    {
        public const string DataPath = @"C:\Xcalibur\Data";

        /// <summary>
        /// Only two sample types are offered, so StdClbr, which the samples use, is not among the
        /// choices.
        /// </summary>
        public static readonly Func<IList<Tuple<SampleType, string>>> SampleTypes = () => new List<Tuple<SampleType, string>>
        {
            Tuple.Create(SampleType.Unknown, "Unknown"),
            Tuple.Create(SampleType.QC, "QC")
        };

        /// <summary>
        /// A sequence of three samples, every column 10 wide but the user labels 4 and 5, which are hidden.
        /// </summary>
        public static ISequenceData Create()
        {
            var sequence = SequenceFactory.Instance.CreateSequenceData();
            var info = (ISequenceInfoEdit)sequence.Info;
            // Convert writes this bracket as the number 2.
            info.Bracket = (BracketType)2;
            info.TrayConfiguration = "CTC 54";
            sequence.CreatedDate = new DateTime(2026, 1, 2, 3, 4, 5);
            sequence.ModifiedDate = new DateTime(2026, 2, 3, 4, 5, 6);
            sequence.LastSavedby = "analyst";
            sequence.Description = "stability";
            sequence.NumberofSaves = 7;
            sequence.SetSequenceFileName(@"C:\Xcalibur\Sequences\stability.sld");
            for (var i = 0; i < sequence.Info.ColumnWidth.Length; i++)
            {
                // Column i is 10 + i wide, so column 6 is 16. Columns 16 and 17 are 0 wide, which
                // Convert reports as hidden.
                sequence.Info.ColumnWidth[i] = (short)(i == 16 || i == 17 ? 0 : 10 + i);
            }

            for (var i = 1; i <= 3; i++)
            {
                var sample = new SampleInformation
                {
                    SampleType = i == 2 ? SampleType.QC : SampleType.StdClbr,
                    SampleId = "S" + i,
                    RawFileName = "raw" + i,
                    Vial = "A:" + i,
                    Path = DataPath,
                    ProcessingMethodFile = i == 3 ? null : "quan.pmd",
                    InjectionVolume = 2.5,
                    Comment = "row " + i,
                    RowNumber = i
                };
                // Only entries 0 and 4 are set. Entries 1 to 3 stay null, as ConvertBack is
                // expected to return them.
                sample.UserText[0] = "first" + i;
                sample.UserText[4] = "fifth" + i;
                sequence.Samples.Add(sample);
            }

            return sequence;
        }
    }
}
