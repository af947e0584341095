/*
 * Copies a string-keyed dictionary's entries into a new ExpandoObject so they can be read as
 * dynamic members.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace BrimerelFisher.Xcalibur.Sequence.Api.Internals
{
    internal static class DictionaryDynamicExtension
    {
        /// <summary>
        /// Converts to expando.
        /// </summary>
        /// <param name="dictionary">The dictionary.</param>
        /// <returns></returns>
        public static ExpandoObject ToExpando(this IDictionary<string, object> dictionary)
        {
            IDictionary<string, object> expando = new ExpandoObject();
            // A null dictionary throws here when it is enumerated.
            foreach (var kvp in dictionary) expando.Add(kvp);
            return (ExpandoObject)expando;
        }
    }
}
