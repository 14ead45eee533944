namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for callback from an init method.
    /// </summary>
    public delegate void InitDelegate();
}
