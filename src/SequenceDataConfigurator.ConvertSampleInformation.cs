/*
 * Builds a SampleInformation from a JSON object string by deserializing it into a dynamic
 * ExpandoObject and copying each recognized key onto the matching property. Only sampleType is
 * required; every other key is optional and falls back to null or zero when absent. The userText
 * entries are copied by position into the object's existing UserText array.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using BrimerelFisher.CommonCore.Data.Business;

namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    ///  <summary>
    ///  Deserializes information submitted in Json files.
    ///  </summary>
    public partial class SequenceDataConfigurator
    {
        ///  <summary>
        ///  Reads SampleInformation contained as a json string. 
        ///  </summary>
        ///  <param name="json">The Json string.</param>
        ///  <returns>New SampleInformation object.</returns>
        public SampleInformation ConvertSampleInformation(string json)
        {
            // ExpandoObjectConverter yields nested objects as ExpandoObjects and arrays as lists,
            // with JSON integers read as long, which is why some values below are cast.
            dynamic result = JsonConvert.DeserializeObject<ExpandoObject>(json, new ExpandoObjectConverter());
            // Viewing the same object as a dictionary allows ContainsKey checks, since reading an
            // absent member through the dynamic throws at runtime.
            var dict = result as IDictionary<string, object>;
            var sampleInformation = new SampleInformation();
            // sampleType is read through its string form and parsed, so a missing key throws; for
            // example, 3 becomes "3" and then SampleType value 3.
            sampleInformation.SampleType = (SampleType)Int32.Parse(result.sampleType.ToString());
            sampleInformation.Barcode = dict.ContainsKey("barcode") ? result.barcode : null;
            // The long value is cast explicitly to the enum; an absent key leaves the default 0.
            sampleInformation.BarcodeStatus = dict.ContainsKey("barcodeStatus") ? (BarcodeStatusType)result.barcodeStatus : 0;
            sampleInformation.CalibrationFile = dict.ContainsKey("calibrationFile") ? result.calibrationFile : null;
            sampleInformation.CalibrationLevel = dict.ContainsKey("calibrationLevel") ? result.calibrationLevel : null;
            sampleInformation.Comment = dict.ContainsKey("comment") ? result.comment : null;
            sampleInformation.DilutionFactor = dict.ContainsKey("dilutionFactor") ? result.dilutionFactor : 0;
            sampleInformation.InjectionVolume = dict.ContainsKey("injectionVolume") ? result.injectionVolume : 0;
            sampleInformation.InstrumentMethodFile = dict.ContainsKey("instrumentMethodFile") ? result.instrumentMethodFile : null;
            sampleInformation.IstdAmount = dict.ContainsKey("istdAmount") ? result.istdAmount : 0;
            sampleInformation.Path = dict.ContainsKey("path") ? result.path : null;
            sampleInformation.ProcessingMethodFile = dict.ContainsKey("processingMethodFile") ? result.processingMethodFile : null;
            sampleInformation.RawFileName = dict.ContainsKey("rawFileName") ? result.rawFileName : null;
            // rowNumber arrives as a long and is narrowed explicitly to Int32.
            sampleInformation.RowNumber = dict.ContainsKey("rowNumber") ? (Int32)result.rowNumber : 0;
            sampleInformation.SampleId = dict.ContainsKey("sampleId") ? result.sampleId : null;
            sampleInformation.SampleName = dict.ContainsKey("sampleName") ? result.sampleName : null;
            sampleInformation.SampleVolume = dict.ContainsKey("sampleVolume") ? result.sampleVolume : 0;
            sampleInformation.SampleWeight = dict.ContainsKey("sampleWeight") ? result.sampleWeight : 0;
            if (dict.ContainsKey("userText"))
            {
                // Entries past the end of UserText are counted but dropped, so with four slots a
                // five-item list fills slots 0 to 3.
                var index = 0;
                foreach (var t in result.userText)
                {
                    if (index < sampleInformation.UserText.Length)
                    {
                        sampleInformation.UserText[index] = t;
                    }
                    index++;
                }
            }
            sampleInformation.Vial = dict.ContainsKey("vial") ? result.vial : null;

            return sampleInformation;
        }
    }
}
