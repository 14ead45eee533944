namespace Facebook.Unity
{
    /// <summary>
    /// Depicts the type of action in a game state when
    /// starting game setting for a friend finder.
    /// </summary>
    public enum OGActionType
    {
        /// <summary>
        /// Send action type.
        /// </summary>
        SEND = 0,

        /// <summary>
        /// Ask for action type.
        /// </summary>
        ASKFOR = 1,

        /// <summary>
        /// Turn action type.
        /// </summary>
        TURN = 2
    }
}
