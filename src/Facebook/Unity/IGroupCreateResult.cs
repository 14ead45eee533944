/*
 * Extends the common result with a single read-only group id string, null when no group was
 * created.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Result of creating a group
    /// </summary>
    public interface IGroupCreateResult : IResult
    {
        /// <summary>
        /// Gets the group id if created; otherwise null.
        /// </summary>
        /// <value>The group id.</value>
        string GroupId
        {
            get;
        }
    }
}
