/*
 * Extends the common result with one read-only post id string, null when the share returned none.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Result of a share operation
    /// </summary>
    public interface IShareResult : IResult
    {
        /// <summary>
        /// Gets the post id if provided; otherwise null.
        /// </summary>
        /// <value>The post id.</value>
        string PostId
        {
            get;
        }
    }
}
