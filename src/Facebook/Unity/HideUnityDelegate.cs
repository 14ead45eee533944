namespace Facebook.Unity
{
    /// <summary>
    /// Delegate for callback from a pausing a mobile app.
    /// </summary>
    public delegate void HideUnityDelegate(bool isUnityShown);
}
