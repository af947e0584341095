// The host's part, as Xcalibur plays it: it builds a sequence, creates the editor's view model with its callbacks,
// attaches the browser (here the stand-in from stubs/) and edits the sequence through the view model.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.CommonCore.Data.Interfaces;
using BrimerelFisher.Xcalibur.BrowserSupport;
using BrimerelFisher.Xcalibur.Sequence.Api;
using BrimerelFisher.Xcalibur.Sequence.Data;

/// <summary>
/// Builds a three-row sequence, gives it to the editor view model and prints what the editor
/// returns after an insert and a fill-down. The model's callbacks and its SequenceModified handler
/// are set up first. The browser is then attached, and the program waits for BrowserServiceSet
/// before it sends data, runs commands or reads results back. Next supplies the increment that the
/// last three Initialize callbacks use.
/// </summary>
internal static class Program
{
    /// <summary>
    /// The next value after the given one: its last number plus one.
    /// </summary>
    private static string Next(string value)
    {
        // Only a trailing run of digits is replaced, so "ID3" becomes "ID4" and "1:A,9" becomes
        // "1:A,10". A value with no trailing digits comes back unchanged, and null is treated as
        // "".
        return Regex.Replace(value ?? "", @"\d+$", m => (int.Parse(m.Value) + 1).ToString());
    }

    private static async Task Main()
    {
        var sequence = SequenceFactory.Instance.CreateSequenceData();
        ((ISequenceInfoEdit)sequence.Info).TrayConfiguration = "CTC 54";
        sequence.CreatedDate = sequence.ModifiedDate = DateTime.Now;
        sequence.LastSavedby = Environment.UserName;
        sequence.Description = "Example sequence";
        sequence.SetSequenceFileName(@"C:\Xcalibur\Sequences\example.sld");
        // Every entry of the existing ColumnWidth array is set to 80 in place.
        for (var i = 0; i < sequence.Info.ColumnWidth.Length; i++)
        {
            sequence.Info.ColumnWidth[i] = 80;
        }

        // i runs from 1 to 3, so RowNumber is 1-based, and only the first row is a StdClbr
        // standard.
        for (var i = 1; i <= 3; i++)
        {
            sequence.Samples.Add(new SampleInformation
            {
                SampleType = i == 1 ? SampleType.StdClbr : SampleType.Unknown,
                SampleId = "ID" + i,
                RawFileName = "Sample" + i,
                Vial = "1:A," + i,
                Path = @"C:\Xcalibur\Data",
                InjectionVolume = 10,
                RowNumber = i
            });
        }

        var viewModel = new HtmlSequenceEditorViewModel();
        // The same Next function is passed for each of the last three callbacks.
        viewModel.Initialize(
            () => new List<Tuple<SampleType, string>> { Tuple.Create(SampleType.Unknown, "Unknown"), Tuple.Create(SampleType.StdClbr, "Std Clbr") },
            () => 10, () => 0.1, () => 100,
            processingMethod => new List<IList<string>> { new List<string> { "Level 1", "Level 2" }, new List<string> { "Low QC" } },
            Next, Next, Next);
        viewModel.SequenceModified += (s, modified) => Console.WriteLine($"Sequence modified: {modified}");

        var attached = new TaskCompletionSource<bool>();
        // The handler is subscribed before Attach so that an event raised during Attach is still
        // caught. TrySetResult ignores any later raise.
        viewModel.BrowserServiceSet += (s, e) => attached.TrySetResult(true);
        new SequenceEditorBrowser().Attach(viewModel);
        await attached.Task;

        await viewModel.SetSequenceData(sequence);
        viewModel.InsertCommand.Execute(1);
        viewModel.FillDownCommand.Execute(Tuple.Create(0, 3, new[] { "sampleId", "rawFileName", "vial", "path", "injectionVolume" }));
        // The result is read back from the view model, so it reflects the insert and fill-down,
        // not the local sequence object.
        var edited = await viewModel.GetSequenceData();
        var state = await viewModel.GetGridState();

        Console.WriteLine($"Grid state: {state.ItemCount} rows, modified {state.IsModified}, last operation {state.LastUndoOperation}");
        foreach (var sample in edited.Samples)
        {
            Console.WriteLine($"{sample.SampleType,-8} {sample.SampleId,-5} {sample.RawFileName,-8} {sample.Vial,-7} {sample.Path} {sample.InjectionVolume} µl");
        }
    }
}
