namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for callback from a Facebook method.
    /// </summary>
    /// <typeparam name="T">The expected result type.</typeparam>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
