using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrimerelFisher.CommonCore.Data.Business;
using BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor;
using BrimerelFisher.Xcalibur.Sequence.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    /// <summary>
    /// Configures sequence data for a specific editor.
    /// </summary>
    public partial class SequenceDataConfigurator
    {
        /// <summary>
        /// A white gap used by the xcalibur editor to draw the sequence.
        /// This gap should not be included in the column widths.
        /// </summary>
        private const int PatchWidth = 0;

        /// <summary>
        /// Returns true if the column is visible.
        /// </summary>
        /// <param name="width">The width of the column.</param>
        /// <returns>True if visible; false otherwise.</returns>
        private static bool IsColumnVisible(short width)
        {
            // A width of zero or less hides the column.
            return width > 0;
        }

        /// <summary>
        /// Set the column width ratio.
        /// </summary>
        /// <param name="ratio">The ratio (supports a decimal value value).</param>
        public void SetWidthRatio(double ratio)
        {
            // Multiplies every stored column width at the next conversion; for example, 1.25 turns
            // 100 into 125.
            _widthRatio = ratio;
        }

        /// <summary>
        /// Converts HTML Grid property names, such as 'sampleName' to Xcalibur grid names such as SampleName, where applicable. 
        /// Note, HTML Grid names that do not have an equivalent are returned as null. 
        /// </summary>
        public IList<string> ConvertHtmlGridColumnNames(IList<string> columns)
        {
            // Keeps one entry per input, in order, with null where a name has no mapping, so
            // results line up with the input list by index.
            return columns.Select(c =>
            {
                return ConvertHtmlGridColumnName(c);
            }).ToList();
        }

        /// <summary>
        /// Converts an HTML Grid property, such as 'sampleName' to XCalibur grid name Xcalibur grid names such as SampleName, where applicable. 
        /// </summary>
        public string ConvertHtmlGridColumnName(string column)
        {
            // Must stay the inverse of ConvertXcalGridColumnName. A name with no mapping returns
            // null rather than throwing.
            switch (column)
            {
                case "sampleType":
                    return "SampleType";
                case "rawFileName":
                    return "FileName";
                case "sampleId":
                    return "SampleId";
                case "path":
                    return "Path";
                case "instrumentMethodFile":
                    return "InstMeth";
                case "processingMethodFile":
                    return "ProcMeth";
                case "vial":
                    return "Position";
                case "injectionVolume":
                    return "InjVol";
                case "calibrationLevel":
                    return "Level";
                case "sampleWeight":
                    return "SampleWeight";
                case "sampleVolume":
                    return "SampleVolume";
                case "istdAmount":
                    return "IstdAmount";
                case "dilutionFactor":
                    return "DilutionFactor";
                case "userLabel1":
                    return "UserLabel1";
                case "userLabel2":
                    return "UserLabel2";
                case "userLabel3":
                    return "UserLabel3";
                case "userLabel4":
                    return "UserLabel4";
                case "userLabel5":
                    return "UserLabel5";
                case "comment":
                    return "Comment";
                case "sampleName":
                    return "SampleName";
                case "calibrationFile":
                    return "CalibrationFile";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts Xcalibur Grid property names, such as 'SampleName' to HTML grid names such as sampleName, where applicable. 
        /// Note, Xcalbur grid names that do not have an equivalent are returned as null. 
        /// </summary>
        public IList<string> ConvertXcalGridColumnNames(IList<string> columns)
        {
            // Same rule as the HTML direction: one entry per input, in order, with null for names
            // that have no mapping.
            return columns.Select(c =>
            {
                return ConvertXcalGridColumnName(c);
            }).ToList();
        }

        /// <summary>
        /// Converts an Xcalibur Grid property, such as 'SampleName' to HTML grid names such as sampleName, where applicable. 
        /// </summary>
        public string ConvertXcalGridColumnName(string column)
        {
            // Must stay the inverse of ConvertHtmlGridColumnName and match the names set in
            // ConfigColumn.
            switch (column)
            {
                case "SampleType":
                    return "sampleType";
                case "FileName":
                    return "rawFileName";
                case "SampleId":
                    return "sampleId";
                case "Path":
                    return "path";
                case "InstMeth":
                    return "instrumentMethodFile";
                case "ProcMeth":
                    return "processingMethodFile";
                case "Position":
                    return "vial";
                case "InjVol":
                    return "injectionVolume";
                case "Level":
                    return "calibrationLevel";
                case "SampleWeight":
                    return "sampleWeight";
                case "SampleVolume":
                    return "sampleVolume";
                case "IstdAmount":
                    return "istdAmount";
                case "DilutionFactor":
                    return "dilutionFactor";
                case "UserLabel1":
                    return "userLabel1";
                case "UserLabel2":
                    return "userLabel2";
                case "UserLabel3":
                    return "userLabel3";
                case "UserLabel4":
                    return "userLabel4";
                case "UserLabel5":
                    return "userLabel5";
                case "Comment":
                    return "comment";
                case "SampleName":
                    return "sampleName";
                case "CalibrationFile":
                    return "calibrationFile";
                default:
                    return null;
            }
        }


        /// <summary>
        /// Converts the sequence data to JSON.
        /// </summary>
        /// <param name="sequenceData">Sequence data (e.g. from Fusion Host).</param>
        /// <param name="getSampleTypes">A method that yields the sample types for sample type selector.</param>
        /// <param name="getInjectionVolumeDefault">A method that yields the default injection volume.</param>
        /// <param name="getInjectionVolumeLow">A method that yields the lower limit of the injection volume.</param>
        /// <param name="getInjectionVolumeHigh">A method that yields the upper limit of the injection volume.</param>
        public string Convert(ISequenceData sequenceData, Func<IList<Tuple<SampleType, string>>> getSampleTypes, Func<double> getInjectionVolumeDefault, Func<double> getInjectionVolumeLow, Func<double> getInjectionVolumeHigh)
        {
            // Make an editor metadata compatible structure to hold:
            // - Sequence Meta Data from Fusion Host
            // - "ColumnDefinitions" in a Sequence Item
            // - "ChoiceProvider" in a column definition.
            // - "Choice" in the ChoiceProvider
            var editorObjectGraph = new
            {
                SequenceMetaData = new
                {
                    Created = sequenceData.CreatedDate,
                    LastEdited = sequenceData.ModifiedDate,
                    LastSavedby = sequenceData.LastSavedby,
                    Description = sequenceData.Description,
                    NumberofSaves = sequenceData.NumberofSaves,
                    Bracket = sequenceData.Info.Bracket,
                    TrayConfiguration = sequenceData.Info.TrayConfiguration,
                    SequenceFileName = sequenceData.SequenceFileName
                },
                Configuration = new SequenceConfiguration(),
                sequenceItems = sequenceData.Samples
            };

            // Must configure editor columns based on association between 
            // (1) columns in sequence data (may not be ordered), and
            // (2) columns in the sequence's layout. 
            editorObjectGraph.Configuration.SequenceItemTypes.Add(new SequenceItemType()
            {
                Properties = GetEditorColumnDefinitions(sequenceData,
                    getSampleTypes, getInjectionVolumeDefault, getInjectionVolumeLow, getInjectionVolumeHigh),
                Name = "Injection"
            });

            // Null properties are left out and names are camel-cased, so SequenceMetaData is sent
            // as sequenceMetaData.
            var editorJson = JsonConvert.SerializeObject(editorObjectGraph, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, ContractResolver = new CamelCasePropertyNamesContractResolver() });

            // A copy of the JSON is written to sequence.json in the working directory on every
            // call, replacing the previous file.
            File.WriteAllText("sequence.json", editorJson);
            return editorJson;
        }

        private List<ColumnDefinition> GetEditorColumnDefinitions(ISequenceData sequenceData, Func<IList<Tuple<SampleType, string>>> getSampleTypes,
            Func<double> getInjectionVolumeDefault, Func<double> getInjectionVolumeLow,
            Func<double> getInjectionVolumeHigh)
        {
            List<ColumnDefinition> columnDefs = new List<ColumnDefinition>();

            // One definition is produced per ColumnWidth entry, in order, and the index selects
            // the column by its Concepts value. An index without a case still adds a definition
            // with only Visible and Width, so later positions stay aligned.
            for (int i = 0; i < sequenceData.Info.ColumnWidth.Length; i++)
            {
                var columnDef = new ColumnDefinition();
                columnDef.Visible = IsColumnVisible(sequenceData.Info.ColumnWidth[i]);
                // Visibility is decided from the raw width, so a small ratio never hides a column.
                // The scaled width is truncated to short: 75 × 1.5 = 112.5 becomes 112.
                columnDef.Width = (short) (sequenceData.Info.ColumnWidth[i] * _widthRatio);
                switch (i)
                {
                    case (int)Concepts.SampleType:
                        ConfigSampleTypeColumn("SampleType", columnDef, getSampleTypes);
                        break;
                    case (int)Concepts.RawFileName:
                        ConfigColumn("FileName", columnDef);
                        break;
                    case (int)Concepts.SampleId:
                        ConfigColumn("SampleId", columnDef);
                        break;
                    case (int)Concepts.Path:
                        ConfigColumn("Path", columnDef);
                        break;
                    case (int)Concepts.InstrumentMethodFile:
                        ConfigColumn("InstMeth", columnDef);
                        break;
                    case (int)Concepts.ProcessingMethodFile:
                        ConfigColumn("ProcMeth", columnDef);
                        break;
                    case (int)Concepts.VialPosition:
                        ConfigColumn("Position", columnDef);
                        break;
                    case (int)Concepts.InjectionVolume:
                        ConfigInjVolColumn(columnDef, getInjectionVolumeDefault, getInjectionVolumeLow, getInjectionVolumeHigh);
                        break;
                    case (int)Concepts.CalibrationLevel:
                        ConfigColumn("Level", columnDef);
                        break;
                    case (int)Concepts.SampleWeight:
                        ConfigColumn("SampleWeight", columnDef);
                        break;
                    case (int)Concepts.SampleVolume:
                        ConfigColumn("SampleVolume", columnDef);
                        break;
                    case (int)Concepts.IstdAmount:
                        ConfigColumn("IstdAmount", columnDef);
                        break;
                    case (int)Concepts.DilutionFactor:
                        ConfigColumn("DilutionFactor", columnDef);
                        break;
                    case (int)Concepts.UserLabel1:
                        ConfigColumn("UserLabel1", columnDef);
                        break;
                    case (int)Concepts.UserLabel2:
                        ConfigColumn("UserLabel2", columnDef);
                        break;
                    case (int)Concepts.UserLabel3:
                        ConfigColumn("UserLabel3", columnDef);
                        break;
                    case (int)Concepts.UserLabel4:
                        ConfigColumn("UserLabel4", columnDef);
                        break;
                    case (int)Concepts.UserLabel5:
                        ConfigColumn("UserLabel5", columnDef);
                        break;
                    case (int)Concepts.Comment:
                        ConfigColumn("Comment", columnDef);
                        break;
                    case (int)Concepts.SampleName:
                        ConfigColumn("SampleName", columnDef);
                        break;
                    case (int)Concepts.CalibrationFile:
                        ConfigColumn("CalibrationFile", columnDef);
                        break;
                    default:
                        break;
                }

                columnDefs.Add(columnDef);
            }

            return columnDefs;
        }

        private void FillSampleTypeChoices(SimpleChoiceProvider choiceProvider, Func<IList<Tuple<SampleType, string>>> getSampleTypes)
        {
            // getSampleTypes is invoked on every conversion, and a null delegate throws here.
            foreach (var sampleType in getSampleTypes())
            {
                // Choice values are the enum's integers, which the exchange casts back to
                // SampleType when the page asks for levels.
                choiceProvider.Choices.Add(new Choice() { Display = sampleType.Item2, Value = (int)sampleType.Item1 });
            }
        }

        private void ConfigSampleTypeColumn(string columnName, ColumnDefinition column,
            Func<IList<Tuple<SampleType, string>>> getSampleTypes = null)
        {
            column.Name = "sampleType";
            // The column holds the SampleType enum value as a number and shows it through the
            // choice list.
            column.DataType = "Number";
            column.Align = "left";
            column.Required = true;
            column.Editor = new SelectOneEditor();
            var choiceProvider = new SimpleChoiceProvider();
            FillSampleTypeChoices(choiceProvider, getSampleTypes);
            column.ChoiceProvider = choiceProvider;
        }

        private void ConfigInjVolColumn(ColumnDefinition column, Func<double> getInjectionVolumeDefault, Func<double> getInjectionVolumeLow, Func<double> getInjectionVolumeHigh)
        {
            column.Name = "injectionVolume";
            column.DisplayName = "Inj. Vol";
            column.DataType = "Number";
            column.Required = true;
            // The default is read once per conversion, so later changes reach the page only when
            // the data is converted again.
            column.DefaultValue = getInjectionVolumeDefault();
            column.Format = "N2";
            // The limit delegates are called twice, once for the editor and once for the
            // validator, so they must return the same values both times for the two limits to
            // agree. The 0.01 step matches the two decimals of N2.
            column.Editor = new NumericrEditor() { Min = getInjectionVolumeLow(), Max = getInjectionVolumeHigh(), ShowSpinner = true, Step = 0.01 };
            column.Renderer = new FormattedValueRenderer() { Suffix = " µl"};
            column.Validator = new NumberRangeValidator() { IsInteger = false, Min = getInjectionVolumeLow(), Max = getInjectionVolumeHigh() };
        }


    }
}
