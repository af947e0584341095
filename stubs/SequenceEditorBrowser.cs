// Stand-in for the host's browser control and the HTML sequence-editor page it holds
// (BrimerelFisher.Xcalibur.BrowserSupport), which cannot be had. No page is rendered:
// this class keeps the page's state and does the work of its window.sequenceController
// functions, calls back the object registered as "service" as the page does, and offers
// what a person does in the page as methods.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrimerelFisher.Xcalibur.BrowserSupport
{
    /// <summary>
    /// A browser control holding the sequence-editor page.
    /// </summary>
    public class SequenceEditorBrowser : IBrowserService
    {
        private const string ControllerPrefix = "window.sequenceController.";

        /// <summary>
        /// The properties whose fill-down value the page asks the service for, and the service function it calls.
        /// </summary>
        private static readonly IDictionary<string, string> FillDownFunctions = new Dictionary<string, string>
        {
            { "sampleId", "fillDownSampleId" },
            { "rawFileName", "fillDownFileName" },
            { "vial", "fillDownPosition" }
        };

        private readonly IDictionary<string, object> _boundObjects = new Dictionary<string, object>();
        private JObject _sequence = new JObject { ["sequenceItems"] = new JArray() };
        private bool _isModified;
        private string _lastUndoOperation;

        private JArray Items => (JArray)_sequence["sequenceItems"];

        /// <summary>
        /// Attaches the browser to a view model, as the host's browser control does.
        /// </summary>
        public void Attach(ISupportBrowserService viewModel)
        {
            viewModel.SetBrowserService(this);
        }

        public void RegisterAsyncJsObject(string name, object objectToBind)
        {
            _boundObjects[name] = objectToBind;
        }

        public Task<ScriptResult> EvaluateScriptAsync(string methodName, params object[] args)
        {
            try
            {
                return Task.FromResult(new ScriptResult { Success = true, Result = Evaluate(methodName, args) });
            }
            catch (Exception e)
            {
                return Task.FromResult(new ScriptResult { Success = false, Message = e.Message });
            }
        }

        /// <summary>
        /// A person types a value into a cell.
        /// </summary>
        public void EditCell(int rowIndex, string propertyName, object value)
        {
            Row(rowIndex)[propertyName] = JToken.FromObject(value);
            Edited("editCell");
        }

        /// <summary>
        /// A person clicks a cell's ellipsis button: the service shows a dialog, and its value lands in the cell.
        /// </summary>
        public void ClickEllipsisButton(int rowIndex, string propertyName)
        {
            Row(rowIndex)[propertyName] = Parse((string)CallService("showDialog", propertyName));
            Edited("editCell");
        }

        /// <summary>
        /// A person selects a range of rows (-1 for none) and columns.
        /// </summary>
        public void SelectRange(int startItemIndex, int endItemIndex, int startColumnIndex, int endColumnIndex)
        {
            var columns = (JArray)_sequence["configuration"]["sequenceItemTypes"][0]["properties"];
            var selection = new JObject
            {
                ["startItemIndex"] = startItemIndex,
                ["endItemIndex"] = endItemIndex,
                ["startColumnIndex"] = startColumnIndex,
                ["endColumnIndex"] = endColumnIndex,
                ["focusedCell"] = new JObject { ["rowIndex"] = startItemIndex, ["columnIndex"] = startColumnIndex },
                ["properties"] = new JArray(columns.Skip(startColumnIndex).Take(endColumnIndex - startColumnIndex + 1))
            };
            CallService("raiseSelectionChanged", selection.ToString(Formatting.None));
        }

        /// <summary>
        /// A person opens a row's calibration-level choices.
        /// </summary>
        public string[] OpenLevels(int rowIndex)
        {
            var row = Row(rowIndex);
            return (string[])CallService("getLevels", (string)row["processingMethodFile"], (int)row["sampleType"]);
        }

        private object Evaluate(string methodName, object[] args)
        {
            switch (methodName.StartsWith(ControllerPrefix) ? methodName.Substring(ControllerPrefix.Length) : methodName)
            {
                case "setSequenceData":
                    _sequence = (JObject)Parse(ReadStringLiteral(args[0]));
                    _isModified = false;
                    _lastUndoOperation = null;
                    return null;
                case "setConfiguration":
                    _sequence["configuration"] = Parse(ReadStringLiteral(args[0]));
                    return null;
                case "getSequenceData":
                    return ToBrowserValue(_sequence);
                case "getSequenceItem":
                    return ToBrowserValue(Row((int)args[0]));
                case "getGridState":
                    return new Dictionary<string, object>
                    {
                        { "isModified", _isModified },
                        { "itemCount", Items.Count },
                        { "lastUndoOperation", _lastUndoOperation }
                    };
                case "insertRow":
                    Items.Insert((int)args[0], Parse(ReadStringLiteral(args[1])));
                    Edited("insertRow");
                    return null;
                case "deleteRows":
                    DeleteRows((int)args[0], (int)args[1]);
                    return null;
                case "fillDown":
                    FillDown((int)args[0], (int)args[1], Parse(ReadStringLiteral(args[2])).Values<string>());
                    return null;
                case "resetGridState":
                    _isModified = false;
                    return null;
                default:
                    throw new MissingMethodException(methodName + " is not a function");
            }
        }

        private void DeleteRows(int index, int count)
        {
            Row(index + count - 1); // the last row to delete must exist before any row goes
            for (var i = 0; i < count; i++)
            {
                Items.RemoveAt(index);
            }

            Edited("deleteRows");
        }

        private void FillDown(int startIndex, int endIndex, IEnumerable<string> properties)
        {
            var start = Row(startIndex);
            Row(endIndex); // the end row must exist before any row is filled
            for (var i = startIndex + 1; i <= endIndex; i++)
            {
                foreach (var property in properties)
                {
                    Row(i)[property] = FillDownFunctions.TryGetValue(property, out var function)
                        ? (string)CallService(function, (string)Row(i - 1)[property])
                        : start[property]?.DeepClone();
                }
            }

            Edited("fillDown");
        }

        private void Edited(string operation)
        {
            _lastUndoOperation = operation;
            if (!_isModified)
            {
                _isModified = true;
                CallService("raiseIsModifiedChanged", true);
            }
        }

        private JObject Row(int index)
        {
            if (index < 0 || index >= Items.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, "Row index out of range");
            }

            return (JObject)Items[index];
        }

        /// <summary>
        /// Calls the registered service by the camelCase name of its method, as the page does.
        /// </summary>
        private object CallService(string function, params object[] args)
        {
            var service = _boundObjects["service"];
            var method = service.GetType().GetMethod(char.ToUpperInvariant(function[0]) + function.Substring(1));
            return method.Invoke(service, args);
        }

        private static JToken Parse(string json)
        {
            return JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }

        /// <summary>
        /// Reads a string argument as a script engine reads the text of a string literal.
        /// </summary>
        private static string ReadStringLiteral(object argument)
        {
            var text = (string)argument;
            var value = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i == text.Length - 1)
                {
                    value.Append(text[i]);
                    continue;
                }

                var escaped = text[++i];
                switch (escaped)
                {
                    case 'n': value.Append('\n'); break;
                    case 'r': value.Append('\r'); break;
                    case 't': value.Append('\t'); break;
                    case 'b': value.Append('\b'); break;
                    case 'f': value.Append('\f'); break;
                    case 'v': value.Append('\v'); break;
                    case '0': value.Append('\0'); break;
                    case 'u':
                        value.Append((char)Convert.ToInt32(text.Substring(i + 1, 4), 16));
                        i += 4;
                        break;
                    default: value.Append(escaped); break;
                }
            }

            return value.ToString();
        }

        /// <summary>
        /// Hands a page value over as a browser control does: objects as dictionaries, arrays as lists,
        /// whole numbers as int.
        /// </summary>
        private static object ToBrowserValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToBrowserValue(p.Value));
                case JTokenType.Array:
                    return token.Select(ToBrowserValue).ToList();
                case JTokenType.Integer:
                case JTokenType.Float:
                    var number = (double)token;
                    return number == Math.Floor(number) && Math.Abs(number) <= int.MaxValue ? (object)(int)number : number;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
