/*
 * Checks the conversion between a sequence and the JSON that the HTML editor page holds. Convert
 * writes the page's configuration, metadata and rows, and ConvertBack reads them back into a
 * sequence. Smaller helpers convert one row, a chosen set of columns and column names. The Convert
 * helper passes the same sample types and injection-volume delegates as the view-model tests, so
 * the expected limits of 5, 1 and 100 come from them. SetWidthRatio scales the column widths that
 * the converted configuration carries.
 */
using System.Linq;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.Xcalibur.Sequence.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Tests
{
    public class SequenceDataConfiguratorTests
    {
        private readonly SequenceDataConfigurator _configurator = new SequenceDataConfigurator();

        private string Convert()
        {
            return _configurator.Convert(TestSequence.Create(), TestSequence.SampleTypes, () => 5, () => 1, () => 100);
        }

        [Fact]
        public void Convert_DescribesEveryColumnConceptAndTheSamples()
        {
            // A column's JSON width is its stored width times the ratio, so the expected 24 for
            // vial matches a stored width of 16 at 1.5.
            _configurator.SetWidthRatio(1.5);

            var json = JObject.Parse(Convert());

            Assert.Equal("stability", (string)json["sequenceMetaData"]["description"]);
            Assert.Equal(2, (int)json["sequenceMetaData"]["bracket"]);
            var columns = (JArray)json["configuration"]["sequenceItemTypes"][0]["properties"];
            // There is one column per column concept, 21 in all, and calibrationFile is last at
            // index 20.
            Assert.Equal(21, columns.Count);
            Assert.Equal(new[] { "sampleType", "rawFileName", "sampleId", "path", "instrumentMethodFile", "processingMethodFile", "vial" },
                columns.Take(7).Select(c => (string)c["name"]));
            Assert.Equal("calibrationFile", (string)columns[20]["name"]);
            Assert.True((bool)columns[6]["visible"]);
            Assert.Equal(24, (int)columns[6]["width"]);
            // Column 16 is expected hidden with zero width.
            Assert.False((bool)columns[16]["visible"]);
            Assert.Equal(0, (int)columns[16]["width"]);
            // Sample-type choices show each type's name and carry its enum value, so QC's value is
            // 1.
            Assert.Equal(new[] { "Unknown", "QC" }, columns[0]["choiceProvider"]["choices"].Select(c => (string)c["display"]));
            Assert.Equal((int)SampleType.QC, (int)columns[0]["choiceProvider"]["choices"][1]["value"]);
            var injectionVolume = columns[7];
            Assert.Equal("injectionVolume", (string)injectionVolume["name"]);
            Assert.Equal(5.0, (double)injectionVolume["defaultValue"]);
            Assert.Equal(1.0, (double)injectionVolume["editor"]["min"]);
            Assert.Equal(100.0, (double)injectionVolume["editor"]["max"]);
            // With isInteger false the volume can hold fractions, such as the 2.5 read back in the
            // round-trip test.
            Assert.False((bool)injectionVolume["validator"]["isInteger"]);
            Assert.Equal(new[] { "S1", "S2", "S3" }, json["sequenceItems"].Select(s => (string)s["sampleId"]));
        }

        [Fact]
        public void ConvertBack_RestoresTheSequenceThatConvertMade()
        {
            var original = TestSequence.Create();

            // The JSON from Convert goes straight back, so every field it wrote should be
            // restored.
            var sequence = _configurator.ConvertBack(Convert());

            Assert.Equal(original.Info.Bracket, sequence.Info.Bracket);
            Assert.Equal("CTC 54", sequence.Info.TrayConfiguration);
            Assert.Equal(original.CreatedDate, sequence.CreatedDate);
            Assert.Equal(original.ModifiedDate, sequence.ModifiedDate);
            Assert.Equal("analyst", sequence.LastSavedby);
            Assert.Equal("stability", sequence.Description);
            Assert.Equal(7, sequence.NumberofSaves);
            Assert.Equal(original.SequenceFileName, sequence.SequenceFileName);
            Assert.Equal(original.Info.ColumnWidth, sequence.Info.ColumnWidth);
            // Column positions are expected as 0 to 20 in order rather than compared with the
            // original's.
            Assert.Equal(Enumerable.Range(0, 21).Select(i => (short)i), sequence.Info.TypeToColumnPosition);
            Assert.Equal(3, sequence.Samples.Count);
            var sample = sequence.Samples[1];
            Assert.Equal(SampleType.QC, sample.SampleType);
            Assert.Equal("S2", sample.SampleId);
            Assert.Equal("A:2", sample.Vial);
            Assert.Equal(TestSequence.DataPath, sample.Path);
            Assert.Equal(2.5, sample.InjectionVolume);
            // The second sample's row number is expected as 2, one more than its index.
            Assert.Equal(2, sample.RowNumber);
            // User texts that were not set come back as null, not as empty strings.
            Assert.Equal(new[] { "first2", null, null, null, "fifth2" }, sample.UserText);
        }

        [Fact]
        public void ConvertBack_ReadsANewSequenceWhoseTextsAreNotSet()
        {
            // A freshly created sequence leaves every text null, and the round trip must keep them
            // null rather than turn them into empty strings.
            var original = SequenceFactory.Instance.CreateSequenceData();
            original.Samples.Add(new SampleInformation { SampleId = "S1" });

            var sequence = _configurator.ConvertBack(_configurator.Convert(original, TestSequence.SampleTypes, () => 5, () => 1, () => 100));

            Assert.Equal("S1", Assert.Single(sequence.Samples).SampleId);
            Assert.Null(sequence.Info.TrayConfiguration);
            Assert.Null(sequence.Description);
            Assert.Null(sequence.LastSavedby);
            Assert.Null(sequence.SequenceFileName);
        }

        [Fact]
        public void ConvertSampleInformation_DefaultsMissingFieldsAndDropsExtraUserTexts()
        {
            // The row omits most fields and carries seven user texts against the five slots
            // SampleInformation holds.
            var sample = _configurator.ConvertSampleInformation(
                "{\"sampleType\":1,\"sampleId\":\"S9\",\"injectionVolume\":3,\"userText\":[\"a\",\"b\",\"c\",\"d\",\"e\",\"f\",\"g\"]}");

            Assert.Equal(SampleType.QC, sample.SampleType);
            Assert.Equal("S9", sample.SampleId);
            // The integer 3 in the JSON is read into the double field as 3.0.
            Assert.Equal(3.0, sample.InjectionVolume);
            Assert.Null(sample.Path);
            Assert.Equal(default(BarcodeStatusType), sample.BarcodeStatus);
            Assert.Equal(0.0, sample.DilutionFactor);
            Assert.Equal(0, sample.RowNumber);
            // Only the first five texts are kept, and the rest are dropped.
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, sample.UserText);
        }

        [Fact]
        public void ConvertColumnsToConfiguration_ConfiguresTheGivenColumnsInTheirOrder()
        {
            // Ratio 2 doubles each given width, so 10, 20, 30, 40 become 20, 40, 60, 80.
            _configurator.SetWidthRatio(2);

            var json = JObject.Parse(_configurator.ConvertColumnsToConfiguration(
                new[] { "Comment", "SampleType", "InjVol", "Position" }, new[] { "Note", "Type", "Volume", "Vial" }, new[] { 10, 20, 30, 40 },
                TestSequence.SampleTypes, () => 5, () => 1, () => 100));

            var columns = (JArray)json["sequenceItemTypes"][0]["properties"];
            Assert.Equal(new[] { "comment", "sampleType", "injectionVolume", "vial" }, columns.Select(c => (string)c["name"]));
            // Each column takes its given caption except InjVol, which is expected to show Inj.
            // Vol instead of Volume.
            Assert.Equal(new[] { "Note", "Type", "Inj. Vol", "Vial" }, columns.Select(c => (string)c["displayName"]));
            Assert.Equal(new[] { 20, 40, 60, 80 }, columns.Select(c => (int)c["width"]));
            Assert.All(columns, c => Assert.True((bool)c["visible"]));
            // Columns chosen this way still get the sample-type choices and the volume limit from
            // the delegates.
            Assert.Equal(2, columns[1]["choiceProvider"]["choices"].Count());
            Assert.Equal(100.0, (double)columns[2]["validator"]["max"]);
        }

        [Fact]
        public void ColumnNames_ConvertBothWaysAndUnknownNamesGiveNull()
        {
            // Each name maps to its counterpart by position. An unknown name such as rowNumber or
            // Barcode gives null in its place rather than being dropped, so the arrays keep the
            // same length.
            Assert.Equal(new[] { "Position", "FileName", "Level", null },
                _configurator.ConvertHtmlGridColumnNames(new[] { "vial", "rawFileName", "calibrationLevel", "rowNumber" }));
            Assert.Equal(new[] { "vial", "rawFileName", "calibrationLevel", null },
                _configurator.ConvertXcalGridColumnNames(new[] { "Position", "FileName", "Level", "Barcode" }));
        }
    }
}
