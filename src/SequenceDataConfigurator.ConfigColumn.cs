/*
 * Normalises a sequence column definition in place from its source key. Each recognised key sets
 * the column's outward name, a data type of "String" or "Number", and whether a value is required,
 * and some keys also get an editor or a display renderer. The only state touched is the
 * ColumnDefinition passed in, so the caller sees the changes through that same reference.
 */
using Newtonsoft.Json;

using BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor;

namespace BrimerelFisher.Xcalibur.Sequence.Api
{
    public partial class SequenceDataConfigurator
    {
        /// <summary>
        /// Configures a column with settings
        /// </summary>
        /// <param name="columnName">name of the column</param>
        /// <param name="column">definition of the column</param>
        private void ConfigColumn(string columnName, ColumnDefinition column)
        {
            // Keys are matched exactly and case-sensitively, and an unrecognised key or null hits
            // no case and leaves the column untouched. Each case assigns only the properties it
            // lists, so an Editor or Renderer already on the column survives for keys that do not
            // set one.
            switch (columnName)
            {
                // FileName, Path and InstMeth are required and get an ellipsis-button editor.
                case "FileName":
                    column.Name = "rawFileName";
                    column.DataType = "String";
                    column.Required = true;
                    column.Editor = new StringWithEllipsisButtonEditor();
                    break;

                // SampleId is required like the file keys but gets no editor.
                case "SampleId":
                    column.Name = "sampleId";
                    column.DataType = "String";
                    column.Required = true;
                    break;

                case "Path":
                    column.Name = "path";
                    column.DataType = "String";
                    column.Required = true;
                    column.Editor = new StringWithEllipsisButtonEditor();
                    break;

                case "InstMeth":
                    column.Name = "instrumentMethodFile";
                    column.DataType = "String";
                    column.Required = true;
                    column.Editor = new StringWithEllipsisButtonEditor();
                    break;

                // ProcMeth shares the ellipsis-button editor with the other file keys, but it is
                // the only one of them that is optional.
                case "ProcMeth":
                    column.Name = "processingMethodFile";
                    column.DataType = "String";
                    column.Required = false;
                    column.Editor = new StringWithEllipsisButtonEditor();
                    break;

                // Position is exposed as vial and typed String rather than Number, and it is
                // required.
                case "Position":
                    column.Name = "vial";
                    column.DataType = "String";
                    column.Required = true;
                    break;

                // InjVol is the only required Number column, and it gets no renderer, so no N2
                // formatting is attached here.
                case "InjVol":
                    column.Name = "injectionVolume";
                    column.DataType = "Number";
                    column.Required = true;
                    break;

                // Level is the only key given a SelectOneEditor, and it is optional.
                case "Level":
                    column.Name = "calibrationLevel";
                    column.DataType = "String";
                    column.Required = false;
                    column.Editor = new SelectOneEditor();
                    break;

                // N2 is the .NET standard numeric format with two decimals and group separators,
                // so under en-US culture 1234.5 displays as 1,234.50. Each of the four optional
                // amount columns gets its own new renderer instance.
                case "SampleWeight":
                    column.Name = "sampleWeight";
                    column.DataType = "Number";
                    column.Required = false;
                    column.Renderer = new FormattedValueRenderer { Format = "N2" };
                    break;

                case "SampleVolume":
                    column.Name = "sampleVolume";
                    column.DataType = "Number";
                    column.Required = false;
                    column.Renderer = new FormattedValueRenderer { Format = "N2" };
                    break;

                case "IstdAmount":
                    column.Name = "istdAmount";
                    column.DataType = "Number";
                    column.Required = false;
                    column.Renderer = new FormattedValueRenderer { Format = "N2" };
                    break;

                case "DilutionFactor":
                    column.Name = "dilutionFactor";
                    column.DataType = "Number";
                    column.Required = false;
                    column.Renderer = new FormattedValueRenderer { Format = "N2" };
                    break;

                // The five user labels, Comment, SampleName and CalibrationFile are all optional
                // Strings with no editor or renderer set by this method.
                case "UserLabel1":
                    column.Name = "userLabel1";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "UserLabel2":
                    column.Name = "userLabel2";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "UserLabel3":
                    column.Name = "userLabel3";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "UserLabel4":
                    column.Name = "userLabel4";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "UserLabel5":
                    column.Name = "userLabel5";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "Comment":
                    column.Name = "comment";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "SampleName":
                    column.Name = "sampleName";
                    column.DataType = "String";
                    column.Required = false;
                    break;

                case "CalibrationFile":
                    column.Name = "calibrationFile";
                    column.DataType = "String";
                    column.Required = false;
                    break;
            }
        }
    }
}
