/*
 * Drives the HTML sequence-editor view model through SequenceEditorBrowser, which keeps the page's
 * sequence in memory, answers the view model's script calls and calls back the object the view
 * model registers as "service". Each test builds a fresh view model and browser and attaches them
 * with AttachAsync. It then either calls the view model or plays what a person does in the page
 * through the browser, and checks the rows and grid state that come back. The constructor's
 * delegates supply the injection-volume limits, calibration levels and fill-down values, and they
 * record which processing methods are asked for levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.Xcalibur.BrowserSupport;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Tests
{
    public class HtmlSequenceEditorViewModelTests
    {
        private readonly HtmlSequenceEditorViewModel _viewModel = new HtmlSequenceEditorViewModel();
        private readonly SequenceEditorBrowser _browser = new SequenceEditorBrowser();
        /// <summary>
        /// Every processing method the level provider is asked about, in order, so a test can tell
        /// which row openings reached the provider.
        /// </summary>
        private readonly List<string> _processingMethodsAsked = new List<string>();

        public HtmlSequenceEditorViewModelTests()
        {
            // The configurator tests read these three number delegates back as injection volume's
            // default, minimum and maximum (5, 1 and 100). Each fill-down delegate appends its own
            // suffix, so a value filled two rows down shows the suffix twice.
            _viewModel.Initialize(TestSequence.SampleTypes, () => 5, () => 1, () => 100,
                processingMethod =>
                {
                    _processingMethodsAsked.Add(processingMethod);
                    // The calibration-level test expects a Program row to be offered the first
                    // list and a QC row the second.
                    return new List<IList<string>> { new List<string> { "L1", "L2" }, new List<string> { "QC-low" } };
                },
                sampleId => sampleId + "-id", fileName => fileName + "-file", position => position + "-pos");
        }

        private async Task<HtmlSequenceEditorViewModel> AttachAsync(bool withSequence = true)
        {
            // Subscribe before Attach, since Attach hands the browser over synchronously and the
            // event may already fire inside it. The ten-second delay turns a missing event into a
            // failed assertion instead of a hung test.
            var set = new TaskCompletionSource<bool>();
            _viewModel.BrowserServiceSet += (s, e) => set.TrySetResult(true);
            _browser.Attach(_viewModel);
            Assert.Same(set.Task, await Task.WhenAny(set.Task, Task.Delay(10000)));
            if (withSequence)
            {
                // Loading the three-row test sequence clears the page's modified flag and last
                // undo operation, so each test starts unmodified.
                await _viewModel.SetSequenceData(TestSequence.Create());
            }

            return _viewModel;
        }

        [Fact]
        public async Task AttachingTheBrowser_RaisesBrowserServiceSetAndInitializes()
        {
            Assert.False(_viewModel.Initialized);

            var viewModel = await AttachAsync(false);

            Assert.True(viewModel.Initialized);
        }

        [Fact]
        public async Task SetSequenceData_ComesBackFromThePage()
        {
            var viewModel = await AttachAsync();

            var sequence = await viewModel.GetSequenceData();
            var json = JObject.Parse(await viewModel.GetSequenceJson());

            // GridState is read without awaiting a call, so the test expects SetSequenceData to
            // have refreshed it already.
            Assert.Equal(3, viewModel.GridState.ItemCount);
            Assert.False(viewModel.GridState.IsModified);
            Assert.Equal(new[] { "S1", "S2", "S3" }, sequence.Samples.Select(s => s.SampleId));
            Assert.Equal(TestSequence.DataPath, sequence.Samples[2].Path);
            Assert.Equal("fifth3", sequence.Samples[2].UserText[4]);
            Assert.Equal("stability", sequence.Description);
            Assert.Equal(TestSequence.Create().Info.ColumnWidth, sequence.Info.ColumnWidth);
            // The browser reads the JSON it is sent as a string literal, so the path must come
            // through that reading and also the conversion back into samples.
            Assert.Equal(TestSequence.DataPath, (string)json["sequenceItems"][0]["path"]);
        }

        [Fact]
        public async Task GetSample_GivesOneRowAndFailsPastTheEnd()
        {
            var viewModel = await AttachAsync();

            var sample = await viewModel.GetSample(1);
            // Row 3 is past the last of the three rows, so the browser reports failure instead of
            // throwing. The view model is expected to raise a plain Exception whose message names
            // the failed call.
            var error = await Assert.ThrowsAsync<Exception>(() => viewModel.GetSample(3));

            Assert.Equal("S2", sample.SampleId);
            Assert.Equal(SampleType.QC, sample.SampleType);
            Assert.StartsWith("GetSequenceItem failed : ", error.Message);
        }

        [Fact]
        public async Task Commands_EditTheRowsAndMarkTheSequenceModified()
        {
            var viewModel = await AttachAsync();
            var modified = new List<bool>();
            viewModel.SequenceModified += (s, e) => modified.Add(e);

            // A view model with no browser attached must take the command without throwing, and it
            // leaves this test's browser alone.
            new HtmlSequenceEditorViewModel().InsertCommand.Execute(0);
            // Rows 2 to 6 don't all exist, so the browser rejects the deletion before removing any
            // row. The fill-down to row 9 likewise changes nothing, and three rows remain.
            viewModel.DeleteCommand.Execute(Tuple.Create(2, 5));
            viewModel.FillDownCommand.Execute(Tuple.Create(0, 9, new[] { "comment" }));
            // Inserting at 1 gives S1, new, S2, S3 and marks the page modified. Deleting at 3 then
            // drops S3.
            viewModel.InsertCommand.Execute(1);
            viewModel.DeleteCommand.Execute(Tuple.Create(3, 1));
            // For each of rows 1 and 2, sampleId, rawFileName and vial are taken from the row
            // above through the view model's delegates, so S1 becomes S1-id and then S1-id-id.
            // Comment is copied from row 0 unchanged.
            viewModel.FillDownCommand.Execute(Tuple.Create(0, 2, new[] { "sampleId", "rawFileName", "vial", "comment" }));
            var state = await viewModel.GetGridState();
            var samples = (await viewModel.GetSequenceData()).Samples;

            // The page reports the modified flag only when it changes, so several edits yield a
            // single true.
            Assert.Equal(new[] { true }, modified);
            Assert.True(state.IsModified);
            Assert.Equal(3, state.ItemCount);
            Assert.Equal("fillDown", state.LastUndoOperation);
            Assert.Equal(new[] { "S1", "S1-id", "S1-id-id" }, samples.Select(s => s.SampleId));
            Assert.Equal(new[] { "raw1", "raw1-file", "raw1-file-file" }, samples.Select(s => s.RawFileName));
            Assert.Equal(new[] { "A:1", "A:1-pos", "A:1-pos-pos" }, samples.Select(s => s.Vial));
            Assert.Equal(new[] { "row 1", "row 1", "row 1" }, samples.Select(s => s.Comment));
            // The inserted row is expected to default to the Unknown sample type.
            Assert.Equal(SampleType.Unknown, samples[1].SampleType);

            await viewModel.ResetGridState();

            Assert.False((await viewModel.GetGridState()).IsModified);
        }

        [Fact]
        public async Task ConfigureViewerWithColumns_ReplacesThePageConfiguration()
        {
            var viewModel = await AttachAsync();

            Assert.True(await viewModel.ConfigureViewerWithColumns(new[] { "SampleType", "Comment" }, new[] { "Type", "Note" }, new[] { 50, 60 }));
            var columns = JObject.Parse(await viewModel.GetSequenceJson())["configuration"]["sequenceItemTypes"][0]["properties"];

            Assert.Equal(new[] { "sampleType", "comment" }, columns.Select(c => (string)c["name"]));
            Assert.Equal(new[] { "Type", "Note" }, columns.Select(c => (string)c["displayName"]));
        }

        [Fact]
        public async Task EllipsisButton_AsksTheHostForAFolderOrAFileAndFillsTheCell()
        {
            var viewModel = await AttachAsync();
            var requests = new List<string>();
            viewModel.RequestValue += (s, e) =>
            {
                requests.Add(e.PropertyName + ":" + e.Type);
                // The view model hands Value back to the page as JSON text, and the browser parses
                // it, so the backslashes must come through.
                e.Value = e.Type == "folderDialog" ? @"D:\Raw\Today" : "quan2.pmd";
            };

            _browser.ClickEllipsisButton(0, "path");
            _browser.ClickEllipsisButton(1, "processingMethodFile");
            var first = await viewModel.GetSample(0);
            var second = await viewModel.GetSample(1);

            // The view model is expected to ask for a folder for path and a file for the
            // processing method.
            Assert.Equal(new[] { "path:folderDialog", "processingMethodFile:fileDialog" }, requests);
            Assert.Equal(@"D:\Raw\Today", first.Path);
            Assert.Equal("quan2.pmd", second.ProcessingMethodFile);
            Assert.True(viewModel.GridState.IsModified);
        }

        [Fact]
        public async Task SelectionChanged_HoldsTheSelectedRangeAndColumns()
        {
            var viewModel = await AttachAsync();
            var raised = 0;
            viewModel.SelectionChanged += (s, e) => raised++;

            // Rows run from 2 back to 0, and the count of 3 is expected whatever the direction.
            // Columns 1 to 3 are keyed by their grid index.
            _browser.SelectRange(2, 0, 1, 3);

            Assert.Equal(1, raised);
            Assert.Equal(2, viewModel.Selection.StartItemIndex);
            Assert.Equal(3, viewModel.Selection.SelectedItemCount);
            Assert.Equal(new Dictionary<int, string> { { 1, "rawFileName" }, { 2, "sampleId" }, { 3, "path" } }, viewModel.Selection.SelectedColumns);

            // An index of -1 selects no rows, giving a count of zero while column 0 stays
            // selected.
            _browser.SelectRange(-1, -1, 0, 0);

            Assert.Equal(0, viewModel.Selection.SelectedItemCount);
            Assert.Equal("sampleType", viewModel.Selection.SelectedColumns[0]);
        }

        [Fact]
        public async Task CalibrationLevels_DependOnTheSampleTypeAndTheProcessingMethod()
        {
            var viewModel = await AttachAsync();
            // S2 becomes a Program sample, and the insert below shifts it to row 2.
            _browser.EditCell(1, "sampleType", (int)SampleType.Program);
            viewModel.InsertCommand.Execute(0);
            _browser.EditCell(0, "processingMethodFile", "other.pmd");

            Assert.Equal(new[] { "L1", "L2" }, _browser.OpenLevels(1));
            Assert.Equal(new[] { "L1", "L2" }, _browser.OpenLevels(2));
            Assert.Empty(_browser.OpenLevels(0));
            Assert.Empty(_browser.OpenLevels(3));
            // There are four openings but only three lookups: row 3 is expected to need none, and
            // the new row is looked up under other.pmd yet offered nothing.
            Assert.Equal(new[] { "quan.pmd", "quan.pmd", "other.pmd" }, _processingMethodsAsked);

            _browser.EditCell(1, "sampleType", (int)SampleType.QC);

            // Setting the type back to QC switches the same row to the second list.
            Assert.Equal(new[] { "QC-low" }, _browser.OpenLevels(1));
        }
    }
}
