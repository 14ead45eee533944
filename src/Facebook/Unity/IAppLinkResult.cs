/*
 * Describes the app link data delivered to a callback. It inherits the shared error, cancel and
 * raw fields from IResult, and adds three read-only strings and an extras dictionary. Any of these
 * may be absent, so consumers must null-check each member on its own before using it.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;

    /// <summary>
    /// Result of attempting receive an app link request.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the url as a string if available; otherwise null. This is expected to be a valid URL.
        /// </summary>
        /// <value>The url.</value>
        string Url
        {
            get;
        }

        /// <summary>
        /// Gets the targetUrl as a string if it available and if appropriate; otherwise null. This is expected to be a valid URL. It is itself
        /// expected to have bridge arguments, but in the case that it is itself an App Link, those are expected to be ignored).
        /// </summary>
        /// <value>The targetUrl.</value>
        string TargetUrl
        {
            get;
        }

        /// <summary>
        /// Gets the ref as a string if it could be extrapolated; otherwise null. This would be the value as passed from the source application.
        /// </summary>
        /// <value>The ref.</value>
        string Ref
        {
            get;
        }

        /// <summary>
        /// Gets a dictionary as would be constructed by any extra bridge arguments. This could be null.
        /// </summary>
        /// <value>The extras.</value>
        IDictionary<string, object> Extras
        {
            // Values are typed as object, so readers must cast each entry to its expected type.
            get;
        }
    }
}
