/*
 * Converts between JSON sequence data and the sequence model, and builds a grid column
 * configuration as camel-case JSON. ConvertBack parses text into an ExpandoObject and passes it to
 * ConvertBackDynamic. ConvertColumnsToConfiguration turns parallel column lists into one
 * "Injection" sequence item type, writes it to disk and returns the text.
 */
namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    using BrimerelFisher.CommonCore.Data.Business;
    using BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor;
    using BrimerelFisher.Xcalibur.Sequence.Data;

    public partial class SequenceDataConfigurator
    {
        /// <summary>
        /// Scales each pixel width before the cast to short.
        /// </summary>
        private double _widthRatio = 1.0;

        public ISequenceData ConvertBack(string json)
        {
            // Parsing into an ExpandoObject keeps every JSON field as a dictionary entry, which
            // IsPropertyExist can probe.
            dynamic obj = JsonConvert.DeserializeObject<ExpandoObject>(json, new Newtonsoft.Json.Converters.ExpandoObjectConverter());
            return ConvertBackDynamic(obj);
        }

        public string ConvertColumnsToConfiguration(
            IList<string> columns,
            IList<string> displayedColumnLabels,
            IList<int> widths,
            Func<IList<Tuple<SampleType, string>>> getSampleTypes,
            Func<double> getInjectionVolumeDefault,
            Func<double> getInjectionVolumeLow,
            Func<double> getInjectionVolumeHigh
        )
        {
            dynamic config = new ExpandoObject();
            List<ColumnDefinition> columnDefinitions = new List<ColumnDefinition>();
            // The three lists are read by the same index, so labels and widths need at least as
            // many entries as columns.
            for (var i = 0; i < columns.Count; i++)
            {
                var columnDefinition = new ColumnDefinition();
                columnDefinition.Visible = true;
                // The cast truncates, so a scaled width of 99.9 becomes 99.
                columnDefinition.Width = (short)(widths[i] * _widthRatio);
                columnDefinition.DisplayName = displayedColumnLabels[i];
                // Only "SampleType" and "InjVol" get their own setup; any other name goes to
                // ConfigColumn.
                if (columns[i] == "SampleType")
                {
                    ConfigSampleTypeColumn(columns[i], columnDefinition, getSampleTypes);
                }
                else if (columns[i] == "InjVol")
                {
                    ConfigInjVolColumn(columnDefinition, getInjectionVolumeDefault, getInjectionVolumeLow, getInjectionVolumeHigh);
                }
                else
                {
                    ConfigColumn(columns[i], columnDefinition);
                }
                columnDefinitions.Add(columnDefinition);
            }

            SequenceItemType sequenceItemType = new SequenceItemType()
            {
                Properties = columnDefinitions,
                Name = "Injection"
            };
            List<SequenceItemType> sequenceItemTypes = new List<SequenceItemType> { sequenceItemType };
            config.SequenceItemTypes = sequenceItemTypes;
            // Nulls are dropped and names become camel case, so SequenceItemTypes is written as
            // sequenceItemTypes.
            var json = JsonConvert.SerializeObject(
                config,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    ContractResolver = new CamelCasePropertyNamesContractResolver()
                });
            // The relative path resolves against the working directory and overwrites any earlier
            // file.
            File.WriteAllText("configuration.json", json);
            return json;
        }

        private bool IsPropertyExist(dynamic dynamicObject, string property)
        {
            // An ExpandoObject exposes its members as a dictionary; any other object gives false.
            var dynamicDictionary = dynamicObject as IDictionary<string, object>;
            return dynamicDictionary != null && dynamicDictionary.ContainsKey(property);
        }
    }
}
