/// <summary>
/// Declares an empty internal class whose instances carry no state.
/// </summary>
internal class EmptyMarker {
}
