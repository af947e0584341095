using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;


namespace BrimerelFisher.Xcalibur.Sequence.Api.Internals
{
    /// <summary>
    /// Read-only dynamic view over a string-keyed dictionary: member and index reads look up keys,
    /// wrapping nested dictionaries and turning lists into arrays on each read.
    /// </summary>
    internal class DynamicJsObject : DynamicObject
    {
        private IDictionary<string, object> _source;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicJsObject"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public DynamicJsObject(IDictionary<string, object> source)
        {
            // The dictionary is kept by reference, so later changes to it show through this view.
            _source = source;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicJsObject"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <exception cref="System.ArgumentException">Source is not a dictionary;source</exception>
        public DynamicJsObject(object source)
        {
            // Any other object type, null included, fails the cast and is rejected below.
            _source = source as IDictionary<string, object>;
            if (_source == null)
            {
                throw new ArgumentException("Source is not a dictionary", "source");
            }
        }

        /// <summary>
        /// Converts the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private object ConvertValue(object value)
        {
            var nested = value as IDictionary<string, object>;
            if (nested != null)
            {
                // A new wrapper is made on every read, so reading the same key twice gives two
                // distinct objects over one nested dictionary.
                return new DynamicJsObject(nested);
            }
            var arr = value as IList<object>;
            if (arr != null)
            {
                // Each element is converted recursively into a new array, e.g. a list holding a
                // dictionary and 5 yields [DynamicJsObject, 5].
                return arr.Select(item => ConvertValue(item)).ToArray();
            }
            return value;
        }

        /// <summary>
        /// Tries to get the value of the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private bool TryGetValue(string key, out object value)
        {
            // A missing key returns false and leaves the runtime binder to raise its usual error.
            var result = _source.TryGetValue(key, out value);
            if (result)
            {
                value = ConvertValue(value);
            }
            return result;
        }
        
        /// <summary>
        /// Provides implementation for property access operations. Classes derived from the <see cref="T:System.Dynamic.DynamicObject"/> class can override this method to specify dynamic behavior for operations that access a property by name.
        /// </summary>
        /// <param name="binder">Provides information about the object that called the dynamic operation. The binder.Name property provides the name of the member on which the dynamic operation is performed. For example, for the Console.WriteLine(sampleObject.SampleProperty) statement, where sampleObject is an instance of the class derived from the <see cref="T:System.Dynamic.DynamicObject"/> class, binder.Name returns "SampleProperty". The binder.IgnoreCase property specifies whether the member name is case-sensitive.</param>
        /// <param name="result">The result of the property access operation.</param>
        /// <returns>
        /// true if the operation is successful; otherwise, false. If this method returns false, the run-time binder of the language determines the behavior. (In most cases, a language-specific run-time exception is thrown.
        /// </returns>
        public override bool TryGetMember(
            GetMemberBinder binder, out object result)
        {
            return TryGetValue(binder.Name, out result);
        }

        /// <summary>
        /// Provides the implementation for operations that get a value by index. Classes derived from the <see cref="T:System.Dynamic.DynamicObject"/> class can override this method to specify dynamic behavior for indexing operations.
        /// </summary>
        /// <param name="binder">Provides information about the operation.</param>
        /// <param name="indexes">The indexes that are used in the operation. For example, for the sampleObject[3] operation in C# (sampleObject(3) in Visual Basic), where sampleObject is derived from the <see cref="T:System.Dynamic.DynamicObject"/> class, indexes[0] is equal to 3.</param>
        /// <param name="result">The result of the index operation.</param>
        /// <returns>
        /// true if the operation is successful; otherwise, false. If this method returns false, the run-time binder of the language determines the behavior. (In most cases, a language-specific run-time exception is thrown.
        /// </returns>
        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            // Only the first index is used, and it must be a string key to be looked up.
            return TryGetValue(indexes[0] as string, out result);
        }
    }
}
