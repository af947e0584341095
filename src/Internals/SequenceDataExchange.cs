/*
 * Connects host code to a JavaScript sequence grid hosted in a browser control. Outgoing calls run
 * functions on window.sequenceController through EvaluateScriptAsync, and any result without
 * Success throws with the script's message. Dictionary results are serialized back to JSON
 * strings. The constructor registers the instance as "service", so the page can call its public
 * methods back; the fill-down, dialog, levels and Raise methods turn those calls into delegate
 * calls or .NET events. The fill-down delegates are called directly, so they must be assigned
 * before the page starts a fill down.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.Xcalibur.BrowserSupport;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using BrimerelFisher.Xcalibur.Sequence.Api.Models;
using BrimerelFisher.Xcalibur.Sequence.Api;
using static BrimerelFisher.Xcalibur.Sequence.Api.Internals.DictionaryDynamicExtension;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Internals
{
    internal class SequenceDataExchange
    {
        /// <summary>
        /// Holds the selection parsed in RaiseSelectionChanged; subscribers see it only through
        /// ISequenceGridSelection.
        /// </summary>
        private class SequenceGridSelection : ISequenceGridSelection
        {
            public int StartItemIndex { get; set; }
            public int EndItemIndex { get; set; }
            public int StartColumnIndex { get; set; }
            public int EndColumnIndex { get; set; }
            public int SelectedItemCount { get; set; }
            public int FocusedRowIndex { get; set; }
            public int FocusedColumnIndex { get; set; }
            public IDictionary<int, string> SelectedColumns { get; set; }
        }

        private IBrowserService _browser;

        public event EventHandler<SelectionChangedArgs> SelectionChanged;
        public event EventHandler<bool> SequenceModified;
        public event EventHandler<RequestValueArgs> RequestValue;
        public event EventHandler<RequestLevelsArgs> RequestLevels;

        /// <summary>
        /// Each callback takes the value of the previous cell and returns the next value. The page
        /// reaches them through FillDownSampleId, FillDownFileName and FillDownPosition.
        /// </summary>
        public Func<string, string> GetFillDownSampleId { get; set; }
        public Func<string, string> GetFillDownFileName { get; set; }
        public Func<string, string> GetFillDownPosition { get; set; }

        public SequenceDataExchange(IBrowserService browser)
        {
            _browser = browser;
            // Registering in the constructor makes the callback methods available to the page as
            // soon as this object exists.
            _browser.RegisterAsyncJsObject("service", this);
        }

        public async Task<bool> SetSequenceData(string sequenceDataJson)
        {
            // Every backslash in the JSON text is doubled before the call, so \\ in the text is
            // passed as \\\\. The configuration in ConfigureViewer is passed unchanged.
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.setSequenceData", EncodeStringForJavaScript(sequenceDataJson));
            if (!result.Success)
            {
                throw new Exception("SetSequenceData failed : " + result.Message);
            }

            return true;
        }

        public async Task<bool> ConfigureViewer(string configuration)
        {
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.setConfiguration", configuration);
            if (!result.Success)
            {
                throw new Exception("ConfigureViewer failed : " + result.Message);
            }

            return true;
        }

        public async Task<string> GetSequenceData()
        {
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.getSequenceData");
            if (!result.Success)
            {
                throw new Exception("GetSequenceData failed : " + result.Message);
            }

            // If the result is not a dictionary, the as cast gives null and Json.NET writes the
            // string "null".
            return JsonConvert.SerializeObject(result.Result as IDictionary<string, object>);
        }

        public async Task<string> GetSequenceItem(int index)
        {

            var result = await _browser.EvaluateScriptAsync("window.sequenceController.getSequenceItem", index);
            if (!result.Success)
            {
                throw new Exception("GetSequenceItem failed : " + result.Message);
            }

            return JsonConvert.SerializeObject(result.Result as IDictionary<string, object>);
        }

        public async Task<GridState> GetGridState()
        {
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.getGridState");

            // This check comes before the Success check, so any call whose Result is null returns
            // a default GridState instead of throwing.
            if (result.Result == null)
            {
                return new GridState();
            }
        
            if (!result.Success)
            {
                throw new Exception("GetGridState failed : " + result.Message);
            }

            // The dictionary becomes a dynamic object, so the camelCase keys isModified, itemCount
            // and lastUndoOperation can be read as members.
            dynamic json = (result.Result as IDictionary<string, object>).ToExpando();
            return new GridState
            {
                IsModified = json.isModified,
                ItemCount = json.itemCount,
                LastUndoOperation = json.lastUndoOperation
            };
        }

        public async Task InsertRow(int index, SampleInformation sample)
        {
            // The camelCase resolver writes a property named FileName as fileName.
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            var result = await _browser.EvaluateScriptAsync("window.sequenceController.insertRow", index,
                                                      JsonConvert.SerializeObject(sample, settings));

            if (!result.Success)
            {
                throw new Exception("InsertRow failed : " + result.Message);
            }
        }

        public async Task DeleteRows(int index, int count)
        {
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.deleteRows", index, count);

            if (!result.Success)
            {
                throw new Exception("DeleteRows failed : " + result.Message);
            }
        }

        public async Task FillDown(int startIndex, int endIndex, string[] properties)
        {
            // The property names go to the script as a single JSON array string, along with the
            // start and end row indices.
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.fillDown", startIndex, endIndex,
                                                      JsonConvert.SerializeObject(properties));

            if (!result.Success)
            {
                throw new Exception("FillDown failed : " + result.Message);
            }
        }

        /// <summary>
        /// Called by the page during a fill down and forwarded to the assigned delegate.
        /// </summary>
        public string FillDownSampleId(string previousValue)
        {
            return GetFillDownSampleId(previousValue);
        }

        public string FillDownFileName(string previousValue)
        {
            return GetFillDownFileName(previousValue);
        }

        public string FillDownPosition(string previousValue)
        {
            return GetFillDownPosition(previousValue);
        }

        public async Task ResetGridState()
        {
            var result = await _browser.EvaluateScriptAsync("window.sequenceController.resetGridState");

            if (!result.Success)
            {
                throw new Exception("ResetGridState failed : " + result.Message);
            }
        }

        public string ShowDialog(string columnName)
        {
            // The column "path" opens a folder dialog, and every other column opens a file dialog.
            string type = columnName == "path" ? "folderDialog" : "fileDialog";

            var args = new RequestValueArgs(null, columnName, type);
            // Handlers run synchronously and set args.Value. Whatever Value holds afterwards is
            // returned as camelCase JSON.
            RequestValue?.Invoke(this, args);

            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(args.Value, settings);
        }

        public void RaiseSelectionChanged(string selectionString)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // The selection JSON is read into an ExpandoObject, so its fields, including the
            // nested focusedCell, are read dynamically.
            dynamic selectionData = JsonConvert.DeserializeObject<ExpandoObject>(selectionString, settings);

            // SelectedItemCount does not depend on drag direction. With start 5 and end 2 it is |2
            // - 5| + 1 = 4. A startItemIndex of -1 means no rows are selected, which gives 0.
            var selection = new SequenceGridSelection
            {
                StartItemIndex = (int)selectionData.startItemIndex,
                EndItemIndex = (int)selectionData.endItemIndex,
                StartColumnIndex = (int)selectionData.startColumnIndex,
                EndColumnIndex = (int)selectionData.endColumnIndex,
                SelectedItemCount = (int)selectionData.startItemIndex != -1 ? Math.Abs((int)selectionData.endItemIndex - (int)selectionData.startItemIndex) + 1 : 0,
                FocusedColumnIndex = (int)selectionData.focusedCell.columnIndex,
                FocusedRowIndex = (int)selectionData.focusedCell.rowIndex,
                SelectedColumns = new Dictionary<int, string>()
            };

            int i = 0;
            // Column indices are paired in order with the entries of properties. For columns 3 to
            // 5, column 3 gets properties[0] and column 5 gets properties[2]. The array must hold
            // at least EndColumnIndex - StartColumnIndex + 1 entries.
            for (int j = selection.StartColumnIndex; j <= selection.EndColumnIndex; j++)
            {
                selection.SelectedColumns.Add(j, (string)selectionData.properties[i].name);
                i++;
            }

            SelectionChanged?.Invoke(this, new SelectionChangedArgs(selection));
        }

        public void RaiseIsModifiedChanged(bool modified)
        {
            // The change is written to the console before subscribers are notified.
            Console.WriteLine($"RaiseIsModifiedChanged = {modified}");
            SequenceModified?.Invoke(this, modified);
        }
        public string[] GetLevels(string processingFile, int sampleTypeId)
        {
            // The integer from the page is cast to SampleType as it is, without checking that it
            // names a defined member.
            SampleType sampleType = (SampleType)sampleTypeId;

            var levels = new List<string>();
            // Handlers add levels to the shared list inside args. With no handler attached, an
            // empty array is returned.
            var args = new RequestLevelsArgs(processingFile, sampleType, levels);
            RequestLevels?.Invoke(this, args);

            return args.Levels.ToArray();
        }

        /// <summary>
        /// Only backslashes are escaped, and null input returns null.
        /// </summary>
        private static string EncodeStringForJavaScript(string s)
        {
            return s?.Replace("\\", "\\\\");
        }

    }
}
