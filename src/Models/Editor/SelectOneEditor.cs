using Newtonsoft.Json;
using System;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Models.Editor
{
    /// <summary>
    /// Provides choices through a definition
    /// </summary>
    public class SelectOneEditor : EditorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectOneEditor"/> class.
        /// </summary>
        public SelectOneEditor()
        {
            // Only sets the type name; this editor carries no choices or settings of its own.
            Type = "brimerel.uxlib.editors.SelectOneEditor";
        }
    }
}
