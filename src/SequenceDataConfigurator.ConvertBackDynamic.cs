// ReSharper disable All

namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    using System;
    using System.Collections.Generic;

    using BrimerelFisher.CommonCore.Data.Business;
    using BrimerelFisher.CommonCore.Data.Interfaces;
    using BrimerelFisher.Xcalibur.Sequence.Data;
    using BrimerelFisher.Xcalibur.Sequence.Api.Internals;

    public partial class SequenceDataConfigurator
    {
        public ISequenceData ConvertBackDynamic(dynamic sequenceObject)
        {
            // Create the thing we will be filling.
            ISequenceData sequenceData = SequenceFactory.Instance.CreateSequenceData();

            ISequenceInfo info = sequenceData.Info;
            var sequenceInfoEdit = (ISequenceInfoEdit)sequenceData.Info;

            if (sequenceObject.sequenceMetaData != null)
            {
                // Get the meta data.
                sequenceInfoEdit.Bracket = (BracketType)(int)sequenceObject.sequenceMetaData.bracket;

                // Get the configuration data.
                sequenceInfoEdit.TrayConfiguration = IsPropertyExist(sequenceObject.sequenceMetaData, "trayConfiguration") ? sequenceObject.sequenceMetaData.trayConfiguration : null;

                // Put in the creation date.
                sequenceData.CreatedDate = sequenceObject.sequenceMetaData.created;

                sequenceData.Description = IsPropertyExist(sequenceObject.sequenceMetaData, "description") ? sequenceObject.sequenceMetaData.description : null;

                sequenceData.LastSavedby = IsPropertyExist(sequenceObject.sequenceMetaData, "lastSavedby") ? sequenceObject.sequenceMetaData.lastSavedby : null;

                // Get the last edit date.
                sequenceData.ModifiedDate = sequenceObject.sequenceMetaData.lastEdited;

                // Put in the number of saves by the user.
                sequenceData.NumberofSaves = (int)sequenceObject.sequenceMetaData.numberofSaves;

                // Get the FileName
                sequenceData.SetSequenceFileName(IsPropertyExist(sequenceObject.sequenceMetaData, "sequenceFileName") ? sequenceObject.sequenceMetaData.sequenceFileName : null);
            }

            // Next, the column definitions.
            var sequenceItems = sequenceObject.sequenceItems;
            dynamic columnDefinitions = sequenceObject.configuration.sequenceItemTypes[0].properties;

            short n = 0;

            while (n < columnDefinitions.Count)
            {
                dynamic columnDefinition = columnDefinitions[n];

                switch ((string)columnDefinition.name)
                {
                    case "sampleType":
                        info.ColumnWidth[0] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[0] = n;
                        break;
                    case "rawFileName":
                        info.ColumnWidth[1] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[1] = n;
                        break;
                    case "sampleId":
                        info.ColumnWidth[2] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[2] = n;
                        break;
                    case "path":
                        info.ColumnWidth[3] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[3] = n;
                        break;
                    case "instrumentMethodFile":
                        info.ColumnWidth[4] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[4] = n;
                        break;
                    case "processingMethodFile":
                        info.ColumnWidth[5] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[5] = n;
                        break;
                    case "vial":
                        info.ColumnWidth[6] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[6] = n;
                        break;
                    case "injectionVolume":
                        info.ColumnWidth[7] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[7] = n;
                        break;
                    case "calibrationLevel":
                        info.ColumnWidth[8] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[8] = n;
                        break;
                    case "sampleWeight":
                        info.ColumnWidth[9] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[9] = n;
                        break;
                    case "sampleVolume":
                        info.ColumnWidth[10] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[10] = n;
                        break;
                    case "istdAmount":
                        info.ColumnWidth[11] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[11] = n;
                        break;
                    case "dilutionFactor":
                        info.ColumnWidth[12] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[12] = n;
                        break;
                    case "userLabel1":
                        info.ColumnWidth[13] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[13] = n;
                        break;
                    case "userLabel2":
                        info.ColumnWidth[14] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[14] = n;
                        break;
                    case "userLabel3":
                        info.ColumnWidth[15] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[15] = n;
                        break;
                    case "userLabel4":
                        info.ColumnWidth[16] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[16] = n;
                        break;
                    case "userLabel5":
                        info.ColumnWidth[17] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[17] = n;
                        break;
                    case "comment":
                        info.ColumnWidth[18] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[18] = n;
                        break;
                    case "sampleName":
                        info.ColumnWidth[19] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[19] = n;
                        break;
                    case "calibrationFile":
                        info.ColumnWidth[20] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[20] = n;
                        break;
                }

                ++n;
            }

            foreach (var o in sequenceItems)
            {
                // Convert the item to a dictionary of its fields.
                IDictionary<string, object> valueObject = (IDictionary<string, object>)o;

                // Make a dynamic object from the fields.
                dynamic fullItem = valueObject.ToExpando();

                SampleInformation sampleInformation = new SampleInformation();

                sampleInformation.SampleType = (SampleType)int.Parse(fullItem.sampleType.ToString());
                sampleInformation.Barcode = valueObject.ContainsKey("barcode") ? fullItem.barcode : null;
                sampleInformation.BarcodeStatus = valueObject.ContainsKey("barcodeStatus") ? (BarcodeStatusType)fullItem.barcodeStatus : default(BarcodeStatusType);
                sampleInformation.CalibrationFile = valueObject.ContainsKey("calibrationFile") ? fullItem.calibrationFile : null;
                sampleInformation.CalibrationLevel = valueObject.ContainsKey("calibrationLevel") ? fullItem.calibrationLevel : null;
                sampleInformation.Comment = valueObject.ContainsKey("comment") ? fullItem.comment : null;
                sampleInformation.DilutionFactor = valueObject.ContainsKey("dilutionFactor") ? fullItem.dilutionFactor : 0d;
                sampleInformation.InjectionVolume = valueObject.ContainsKey("injectionVolume") ? fullItem.injectionVolume : 0d;
                sampleInformation.InstrumentMethodFile = valueObject.ContainsKey("instrumentMethodFile") ? fullItem.instrumentMethodFile : null;
                sampleInformation.IstdAmount = valueObject.ContainsKey("istdAmount") ? fullItem.istdAmount : 0d;
                sampleInformation.Path = valueObject.ContainsKey("path") ? fullItem.path : null;
                sampleInformation.ProcessingMethodFile = valueObject.ContainsKey("processingMethodFile") ? fullItem.processingMethodFile : null;
                sampleInformation.RawFileName = valueObject.ContainsKey("rawFileName") ? fullItem.rawFileName : null;
                sampleInformation.RowNumber = valueObject.ContainsKey("rowNumber") ? (int)fullItem.rowNumber : 0;
                sampleInformation.SampleId = valueObject.ContainsKey("sampleId") ? fullItem.sampleId : null;
                sampleInformation.SampleName = valueObject.ContainsKey("sampleName") ? fullItem.sampleName : null;
                sampleInformation.SampleVolume = valueObject.ContainsKey("sampleVolume") ? fullItem.sampleVolume : 0d;
                sampleInformation.SampleWeight = valueObject.ContainsKey("sampleWeight") ? fullItem.sampleWeight : 0d;

                // Optional Item. May or may not  be there.
                if (valueObject.ContainsKey("userText"))
                {
                    int userTextIndex = 0;
                    foreach (var item in fullItem.userText)
                    {
                        if (userTextIndex < sampleInformation.UserText.Length)
                        {
                            sampleInformation.UserText[userTextIndex] = item;
                        }

                        userTextIndex++;
                    }
                }

                sampleInformation.Vial = valueObject.ContainsKey("vial") ? fullItem.vial : null;

                sequenceData.Samples.Add(sampleInformation);
            }

            return sequenceData;
        }
    }
}
