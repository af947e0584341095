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
        /// <summary>
        /// Builds a new sequence from a loosely typed object in three passes: optional metadata,
        /// then the column layout taken from the first item type's property list, then one
        /// SampleInformation per entry in sequenceItems. Every member access on the dynamic input
        /// is bound at runtime, so an unguarded member that is missing or of the wrong type fails
        /// only when its line runs.
        /// </summary>
        public ISequenceData ConvertBackDynamic(dynamic sequenceObject)
        {
            // Create the thing we will be filling.
            ISequenceData sequenceData = SequenceFactory.Instance.CreateSequenceData();

            // Info is read twice: once through the read interface, which the column loop uses, and
            // once cast to ISequenceInfoEdit for bracket and tray settings. The cast fails at
            // runtime if the info object does not implement ISequenceInfoEdit.
            ISequenceInfo info = sequenceData.Info;
            var sequenceInfoEdit = (ISequenceInfoEdit)sequenceData.Info;

            // When metadata is null this whole block is skipped, and the sequence keeps whatever
            // values the factory gave it. Inside the block, bracket, created, lastEdited and
            // numberofSaves are read without an existence check, so they must be present whenever
            // metadata is.
            if (sequenceObject.sequenceMetaData != null)
            {
                // Get the meta data.
                sequenceInfoEdit.Bracket = (BracketType)(int)sequenceObject.sequenceMetaData.bracket;

                // Get the configuration data.
                sequenceInfoEdit.TrayConfiguration = IsPropertyExist(sequenceObject.sequenceMetaData, "trayConfiguration") ? sequenceObject.sequenceMetaData.trayConfiguration : null;

                // Put in the creation date.
                sequenceData.CreatedDate = sequenceObject.sequenceMetaData.created;

                // Optional member: when IsPropertyExist reports it absent, the description is set
                // to null rather than left untouched.
                sequenceData.Description = IsPropertyExist(sequenceObject.sequenceMetaData, "description") ? sequenceObject.sequenceMetaData.description : null;

                // Same optional pattern as description; a missing lastSavedby gives null.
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
            // Only the first entry of sequenceItemTypes defines the columns. An empty list fails
            // here, and properties of any later item types are ignored.
            dynamic columnDefinitions = sequenceObject.configuration.sequenceItemTypes[0].properties;

            // n is the running index into the property list, and it becomes the stored column
            // position, which is why it is a short like the widths.
            short n = 0;

            while (n < columnDefinitions.Count)
            {
                // Each definition must carry a name and, for the recognised names, a width that
                // converts to short.
                dynamic columnDefinition = columnDefinitions[n];

                // Names are matched exactly and case-sensitively. A name not listed below, or one
                // spelled differently, leaves that concept's width and position unchanged.
                switch ((string)columnDefinition.name)
                {
                    case "sampleType":
                        // Each recognised name writes the same two slots: the width and the index
                        // where the column appeared. For example, with properties [sampleName,
                        // sampleType], SampleName gets position 0 and SampleType gets position 1.
                        info.ColumnWidth[(int)Concepts.SampleType] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.SampleType] = n;
                        break;
                    case "rawFileName":
                        info.ColumnWidth[(int)Concepts.RawFileName] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.RawFileName] = n;
                        break;
                    case "sampleId":
                        info.ColumnWidth[(int)Concepts.SampleId] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.SampleId] = n;
                        break;
                    case "path":
                        info.ColumnWidth[(int)Concepts.Path] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.Path] = n;
                        break;
                    case "instrumentMethodFile":
                        info.ColumnWidth[(int)Concepts.InstrumentMethodFile] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.InstrumentMethodFile] = n;
                        break;
                    case "processingMethodFile":
                        info.ColumnWidth[(int)Concepts.ProcessingMethodFile] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.ProcessingMethodFile] = n;
                        break;
                    // The input name "vial" maps to the VialPosition concept, not a concept called
                    // Vial.
                    case "vial":
                        info.ColumnWidth[(int)Concepts.VialPosition] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.VialPosition] = n;
                        break;
                    case "injectionVolume":
                        info.ColumnWidth[(int)Concepts.InjectionVolume] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.InjectionVolume] = n;
                        break;
                    case "calibrationLevel":
                        info.ColumnWidth[(int)Concepts.CalibrationLevel] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.CalibrationLevel] = n;
                        break;
                    case "sampleWeight":
                        info.ColumnWidth[(int)Concepts.SampleWeight] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.SampleWeight] = n;
                        break;
                    case "sampleVolume":
                        info.ColumnWidth[(int)Concepts.SampleVolume] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.SampleVolume] = n;
                        break;
                    case "istdAmount":
                        info.ColumnWidth[(int)Concepts.IstdAmount] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.IstdAmount] = n;
                        break;
                    case "dilutionFactor":
                        info.ColumnWidth[(int)Concepts.DilutionFactor] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.DilutionFactor] = n;
                        break;
                    case "userLabel1":
                        info.ColumnWidth[(int)Concepts.UserLabel1] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.UserLabel1] = n;
                        break;
                    case "userLabel2":
                        info.ColumnWidth[(int)Concepts.UserLabel2] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.UserLabel2] = n;
                        break;
                    case "userLabel3":
                        info.ColumnWidth[(int)Concepts.UserLabel3] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.UserLabel3] = n;
                        break;
                    case "userLabel4":
                        info.ColumnWidth[(int)Concepts.UserLabel4] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.UserLabel4] = n;
                        break;
                    case "userLabel5":
                        info.ColumnWidth[(int)Concepts.UserLabel5] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.UserLabel5] = n;
                        break;
                    case "comment":
                        info.ColumnWidth[(int)Concepts.Comment] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.Comment] = n;
                        break;
                    case "sampleName":
                        info.ColumnWidth[(int)Concepts.SampleName] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.SampleName] = n;
                        break;
                    case "calibrationFile":
                        info.ColumnWidth[(int)Concepts.CalibrationFile] = (short)columnDefinition.width;
                        info.TypeToColumnPosition[(int)Concepts.CalibrationFile] = n;
                        break;
                }

                // The increment sits outside the switch, so unrecognised names still use up a
                // position. This keeps every stored position equal to the column's index in the
                // property list.
                ++n;
            }

            // Each item must be castable to IDictionary<string, object>; any other shape throws an
            // InvalidCastException at the cast below.
            foreach (var o in sequenceItems)
            {
                // Convert the item to a dictionary of its fields.
                IDictionary<string, object> valueObject = (IDictionary<string, object>)o;

                // Make a dynamic object from the fields.
                dynamic fullItem = valueObject.ToExpando();

                // A fresh SampleInformation is created per item, so fields absent from this item
                // get the defaults assigned below, not values carried over from earlier rows.
                SampleInformation sampleInformation = new SampleInformation();

                // sampleType is required. Going through ToString and int.Parse accepts both a
                // number and a numeric string, but a missing key or non-integer text throws.
                sampleInformation.SampleType = (SampleType)int.Parse(fullItem.sampleType.ToString());
                // Presence is tested on the dictionary keys, not on the expando. Absent text
                // fields become null and absent numeric fields become 0. A present key is assigned
                // as it is, so its runtime value must convert to the property's type.
                sampleInformation.Barcode = valueObject.ContainsKey("barcode") ? fullItem.barcode : null;
                // A missing barcodeStatus gives the enum's default value, which is its zero
                // member.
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
                // rowNumber is cast to int explicitly and defaults to 0, so rows without it all
                // share row number 0.
                sampleInformation.RowNumber = valueObject.ContainsKey("rowNumber") ? (int)fullItem.rowNumber : 0;
                sampleInformation.SampleId = valueObject.ContainsKey("sampleId") ? fullItem.sampleId : null;
                sampleInformation.SampleName = valueObject.ContainsKey("sampleName") ? fullItem.sampleName : null;
                sampleInformation.SampleVolume = valueObject.ContainsKey("sampleVolume") ? fullItem.sampleVolume : 0d;
                sampleInformation.SampleWeight = valueObject.ContainsKey("sampleWeight") ? fullItem.sampleWeight : 0d;

                // Optional Item. May or may not  be there.
                if (valueObject.ContainsKey("userText"))
                {
                    // Entries from userText are copied by position into the sample's existing
                    // UserText array and never resize it.
                    int userTextIndex = 0;
                    foreach (var item in fullItem.userText)
                    {
                        // Entries beyond the array length are dropped. With seven entries and a
                        // five-slot array, only the first five are copied. With fewer entries than
                        // slots, the remaining slots keep their prior values.
                        if (userTextIndex < sampleInformation.UserText.Length)
                        {
                            sampleInformation.UserText[userTextIndex] = item;
                        }

                        // The index advances even for dropped entries, so later entries can never
                        // shift into earlier slots.
                        userTextIndex++;
                    }
                }

                // vial is read after the user text, but it is independent of it and defaults to
                // null.
                sampleInformation.Vial = valueObject.ContainsKey("vial") ? fullItem.vial : null;

                // Samples are appended in the order sequenceItems enumerates them.
                sequenceData.Samples.Add(sampleInformation);
            }

            // The sequence is returned even when sequenceItems is empty or metadata was null.
            return sequenceData;
        }
    }
}
