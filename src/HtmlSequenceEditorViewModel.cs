using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Input;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.Xcalibur.Sequence.Api.Internals;
using BrimerelFisher.Xcalibur.Sequence.Data;
using BrimerelFisher.Xcalibur.BrowserSupport;
using BrimerelFisher.Xcalibur.Sequence.Api.Models;
using System.Threading.Tasks;

namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    /// <summary>
    /// View model for the sequence editor.
    /// It wraps an HTML sequence editor component using an internal browser control.
    /// As such it needs to implement the ISupportBrowserService interface in order
    /// obtain an instance of a browser control and subsequently interact with
    /// its content.
    /// </summary>
    public class HtmlSequenceEditorViewModel : ISupportBrowserService
    {
        private SequenceDataExchange _dataExchangeService;

        private Func<IList<Tuple<SampleType, string>>> _getSampleTypes;
        private Func<double> _getInjectionVolumeDefault;
        private Func<double> _getInjectionVolumeLow;
        private Func<double> _getInjectionVolumeHigh;
        private Func<string, IList<IList<string>>> _getLevels;
        private Func<string, string> _getFillDownSampleId;
        private Func<string, string> _getFillDownFileName;
        private Func<string, string> _getFillDownPosition;

        /// <summary>
        /// Event raised when a new request is made for a value for a cell.
        /// </summary>
        public event EventHandler<RequestValueArgs> RequestValue;

        /// <summary>
        /// Event raised when the selection has changed.
        /// </summary>
        public event EventHandler<SelectionChangedArgs> SelectionChanged;

        /// <summary>
        /// Gets the current selection, for example, entire cells, ranges of cells, etc.
        /// </summary>
        public ISequenceGridSelection Selection { get; private set; }

        /// <summary>
        /// Gets the state of the grid.
        /// </summary>
        public GridState GridState { get; private set; }
        
        private readonly SequenceDataConfigurator _configurator = new SequenceDataConfigurator();
        
        /// <summary>
        /// Gets a value indicating if the model has been initialized.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// Event raised when the modified state of the sequence changes.
        /// </summary>
        public event EventHandler<bool> SequenceModified;

        public ICommand InsertCommand { get; }

        public ICommand DeleteCommand { get; }

        public ICommand FillDownCommand { get; }

        /// <summary>
        /// Creates a new instance of the <see cref="HtmlSequenceEditorViewModel"/>.
        /// </summary>
        public HtmlSequenceEditorViewModel()
        {
            // The path is resolved against the working directory at construction, so the page is
            // found only when the process starts in the folder that holds the webapps tree.
            Source = Path.Combine(Directory.GetCurrentDirectory(), @"webapps\app\sequenceEditor\index.html");
            GridState = new GridState();

            InsertCommand = new DelegateCommand<int>(InsertCommandExecute);
            DeleteCommand = new DelegateCommand<Tuple<int, int>>(DeleteCommandExecute);
            FillDownCommand = new DelegateCommand<Tuple<int, int, string[]>>(FillDownCommandExecute);
        }

        public void Initialize(
            Func<IList<Tuple<SampleType, string>>> getSampleTypes,
            Func<double> getInjectionVolumeDefault,
            Func<double> getInjectionVolumeLow,
            Func<double> getInjectionVolumeHigh,
            Func<string, IList<IList<string>>> getLevels,
            Func<string, string> getFillDownSampleId,
            Func<string, string> getFillDownFileName,
            Func<string, string> getFillDownPosition)
        {
            // The delegates are stored without null checks. They are read by SetBrowserService and
            // by every conversion, so this must be called before either.
            _getSampleTypes = getSampleTypes;
            _getInjectionVolumeDefault = getInjectionVolumeDefault;
            _getInjectionVolumeLow = getInjectionVolumeLow;
            _getInjectionVolumeHigh = getInjectionVolumeHigh;
            _getLevels = getLevels;
            _getFillDownSampleId = getFillDownSampleId;
            _getFillDownFileName = getFillDownFileName;
            _getFillDownPosition = getFillDownPosition;
        }

        /// <summary>
        /// Gets the source of the browser service content.
        /// </summary>
        public string Source { get; }

        /// <summary>
        /// Event raised once the user control has bound to a browser control.
        /// This indicates that browser functions can now be accessed.
        /// </summary>
        public event EventHandler<EventArgs> BrowserServiceSet;

        /// <summary>
        /// Sets the width ratio used for the columns of the sequence grid.
        /// </summary>
        public void SetWidthRatio(double ratio)
        {
            // Takes effect on the next conversion; columns already sent to the page keep their
            // widths.
            _configurator.SetWidthRatio(ratio);
        }

        /// <summary>
        /// Sets the browser service for the user control.
        /// </summary>
        public void SetBrowserService(IBrowserService browserService)
        {
            // The fill-down delegates are copied into the exchange at this point, so Initialize
            // must run before this call. A later Initialize does not reach an exchange that
            // already exists.
            _dataExchangeService = new SequenceDataExchange(browserService);
            _dataExchangeService.GetFillDownSampleId = _getFillDownSampleId;
            _dataExchangeService.GetFillDownFileName = _getFillDownFileName;
            _dataExchangeService.GetFillDownPosition = _getFillDownPosition;
            _dataExchangeService.SequenceModified += (s, e) =>
            {
                // IsModified is updated before SequenceModified is raised, so handlers that read
                // GridState see the new value.
                if (GridState != null)
                {
                    GridState.IsModified = e;
                    SequenceModified?.Invoke(this, e);
                }
            };
            _dataExchangeService.RequestValue += (s, e) =>
            {
                RequestValue?.Invoke(this, e);
            };
            _dataExchangeService.SelectionChanged += (s, e) =>
            {
                // Selection is stored before the event is raised, so handlers can read it from the
                // view model as well as from the args.
                Selection = e.Selection;
                SelectionChanged?.Invoke(this, e);
            };
            _dataExchangeService.RequestLevels += (s, e) =>
            {
                // No levels are added when no processing method is set, when the source yields no
                // lists, or for sample types without levels. In those cases e.Levels stays as the
                // raiser supplied it.
                var levels = GetLevels(e.ProcessingMethodFile, e.SampleType);
                if (levels != null)
                {
                    foreach (var level in levels)
                    {
                        e.Levels.Add(level);
                    }
                }
            };
            // The browser is treated as ready 500 ms after binding. Initialized and
            // BrowserServiceSet are then set and raised from a thread-pool continuation, not the
            // caller's thread, so handlers that touch UI must marshal back themselves.
            Task.Delay(500).ContinueWith(t =>
            {
                Initialized = true;
                BrowserServiceSet?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Sets the current sequence data for the model.
        /// </summary>
        public async Task<bool> SetSequenceData(ISequenceData sequenceData)
        {
            try
            {
                // Initialize must have run first, because the converter calls the sample-type and
                // injection-volume delegates while building the JSON.
                var json = _configurator.Convert(sequenceData, _getSampleTypes, _getInjectionVolumeDefault, _getInjectionVolumeLow, _getInjectionVolumeHigh);
                // Before SetBrowserService there is no exchange. The data is then not sent, the
                // result stays false and the cached grid state is returned unchanged.
                var task = _dataExchangeService?.SetSequenceData(json);
                var result = false;
                if (task != null)
                {
                    result = await task;
                }
                // GridState is refreshed after loading so that IsModified and ItemCount describe
                // the data just sent.
                GridState = await GetGridState();
                return result;
            }
            catch (Exception e)
            {
                // The message is logged and the original exception is rethrown with its stack
                // trace intact, so callers still see the failure.
                Console.WriteLine(e.Message);
                throw;
            }
        }

        public async Task<bool> ConfigureViewerWithColumns(IList<string> columns, IList<string> displayedColumnLabels, IList<int> widths)
        {
            var json = _configurator.ConvertColumnsToConfiguration(columns, displayedColumnLabels, widths, _getSampleTypes, _getInjectionVolumeDefault, _getInjectionVolumeLow, _getInjectionVolumeHigh);
            // Returns false without calling the page when no browser service has been set.
            return _dataExchangeService != null && await _dataExchangeService.ConfigureViewer(json);
        }

        /// <summary>
        /// Gets the current sequence data for the model.
        /// </summary>
        public async Task<ISequenceData> GetSequenceData()
        {
            try
            {
                // Requires SetBrowserService to have run first. Otherwise the null exchange throws
                // here, and that exception is logged and rethrown.
                var json = await _dataExchangeService.GetSequenceData();
                return _configurator.ConvertBack(json);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the sample at the given index.
        /// </summary>
        public async Task<SampleInformation> GetSample(int index)
        {
            try
            {
                var json = await _dataExchangeService.GetSequenceItem(index);
                return _configurator.ConvertSampleInformation(json);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the current sequence data as JSON.
        /// </summary>
        public async Task<string> GetSequenceJson()
        {
            try
            {
                return await _dataExchangeService.GetSequenceData();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the current state of the grid.
        /// </summary>
        public async Task<GridState> GetGridState()
        {
            try
            {
                // Without an exchange the last known state is returned; until then this is the
                // empty state created in the constructor.
                if (_dataExchangeService != null)
                {
                    GridState = await _dataExchangeService.GetGridState();
                }
                return GridState;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        public async Task ResetGridState()
        {
            try
            {
                // The local flag is cleared first, so it is false even when no exchange exists or
                // the page call fails.
                GridState.IsModified = false;
                if (_dataExchangeService != null)
                {
                    await _dataExchangeService.ResetGridState();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }
        }

        private IList<string> GetLevels(string processingMethodFile, SampleType sampleType)
        {
            // A blank or whitespace-only processing method gives no levels and the delegate is not
            // called.
            if (string.IsNullOrWhiteSpace(processingMethodFile))
            {
                return null;
            }
            var value = _getLevels?.Invoke(processingMethodFile);
            if (value == null || value.Count == 0)
            {
                return null;
            }
            // Standard and Program rows take the first list from the level source and QC rows take
            // the second, so a QC lookup needs at least two lists. Every other sample type gets no
            // levels.
            if (sampleType == SampleType.StdBracketStart || sampleType == SampleType.StdClbr || sampleType == SampleType.StdBracket || sampleType == SampleType.StdBracketEnd ||
                sampleType == SampleType.Program)
            {
                return value[0];
            }
            if (sampleType == SampleType.QC)
            {
                return value[1];
            }
            return null;
        }

        /// <summary>
        /// This is async void, so an exception escaping here could not be awaited by the command.
        /// Every failure, including a null exchange before SetBrowserService, is caught and only
        /// written to the console.
        /// </summary>
        private async void InsertCommandExecute(int position)
        {
            try
            {
                await _dataExchangeService.InsertRow(position, new SampleInformation());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Item1 is the first row index and Item2 the number of rows to remove; both are passed
        /// straight to the page.
        /// </summary>
        private async void DeleteCommandExecute(Tuple<int, int> rowData)
        {
            try
            {
                await _dataExchangeService.DeleteRows(rowData.Item1, rowData.Item2);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Item1 and Item2 are the start and end row indices and Item3 holds the property names to
        /// fill. As with the other commands, failures are only logged.
        /// </summary>
        private async void FillDownCommandExecute(Tuple<int, int, string[]> rowData)
        {
            try
            {
                await _dataExchangeService.FillDown(rowData.Item1, rowData.Item2, rowData.Item3);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }


    /// <summary>
    /// Carries a level lookup from the page. Handlers append level names to Levels, and the raiser
    /// reads that list back after the event.
    /// </summary>
    public class RequestLevelsArgs : EventArgs
    {
        public IList<string> Levels { get; set; }

        public string ProcessingMethodFile { get; private set; }

        public SampleType SampleType { get; private set; }

        public RequestLevelsArgs(string processingMethodFile, SampleType sampleType, IList<string> levels)
        {
            ProcessingMethodFile = processingMethodFile;
            SampleType = sampleType;
            Levels = levels;
        }
    }

    /// <summary>
    /// Contains the arguments necessary when a value of a column cell is requested.
    /// </summary>
    public class RequestValueArgs : EventArgs
    {
        /// <summary>
        /// The value of the property for this sample.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The property name of the requested value
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The type of the value.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Value normally starts as null and is filled in by a RequestValue handler. The raiser
        /// serializes whatever is left there.
        /// </summary>
        public RequestValueArgs(object value, string propertyName, string type)
        {
            Value = value;
            PropertyName = propertyName;
            Type = type;
        }
    }

    /// <summary>
    /// Contains the arguments necessary to indicate a selection has changed in the sequence editor.
    /// </summary>
    public class SelectionChangedArgs
    {
        /// <summary>
        /// The new selection for the model. If null, there is no selection.
        /// </summary>
        public ISequenceGridSelection Selection { get; }

        public SelectionChangedArgs(ISequenceGridSelection selection)
        {
            Selection = selection;
        }
    }
}
