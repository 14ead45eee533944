namespace Facebook.Unity
{
    /// <summary>
    /// Http method to be used for a request.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// Get method
        /// </summary>
        GET,

        /// <summary>
        /// Post method
        /// </summary>
        POST,

        /// <summary>
        /// Delete method
        /// </summary>
        DELETE
    }
}
