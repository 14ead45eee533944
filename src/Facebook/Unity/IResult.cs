/*
 * Base contract that every result interface here extends: an error string, a cancel flag, the raw
 * response text and its parsed dictionary, all read-only.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Basic result class with Error, Cancelled and Raw results from callback handlers.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error if present; otherwise empty or null.
        /// </summary>
        /// <value>The error.</value>
        string Error
        {
            // Test this with string.IsNullOrEmpty, since both empty and null mean there is no
            // error.
            get;
        }

        /// <summary>
        /// Gets the raw result as a dictionary.
        /// </summary>
        /// <value>The raw result dictionary object .</value>
        IDictionary<string, object> ResultDictionary
        {
            get;
        }

        /// <summary>
        /// Gets the raw result if available; otherwise null.
        /// </summary>
        /// <value>The raw result.</value>
        string RawResult
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the result was cancelled; otherwise not.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        bool Cancelled
        {
            // Check this alongside Error, because the two are separate properties.
            get;
        }
    }
}
