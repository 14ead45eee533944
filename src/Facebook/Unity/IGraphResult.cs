/*
 * Extends the common result with a graph response given as an object list, or as a texture for
 * picture queries.
 */
namespace Facebook.Unity
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Result of a graph (v2.0 onwards) query (not legacy REST).
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the result as list if possible; otherwise null.
        /// <example>
        /// PHOTO_ID
        /// or
        /// FIELD
        /// </example>
        /// </summary>
        /// <value>The result list.</value>
        IList<object> ResultList
        {
            // Entries are typed object, so cast each one to its expected type.
            get;
        }

        /// <summary>
        /// Gets the texture if picture result is expected; otherwise null.
        /// </summary>
        /// <value>The texture.</value>
        Texture2D Texture
        {
            // Texture2D is a UnityEngine type, which is why this file imports that namespace.
            get;
        }
    }
}
