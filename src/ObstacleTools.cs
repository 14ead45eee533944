/// <summary>
/// Tool bits as powers of two: None is 0, and FireTool|Test1 gives 3.
/// </summary>
public enum ObstacleTools : uint {
    None = 0u,
    FireTool = 1u,
    Test1 = 2u,
    Test2 = 4u,
    Test3 = 8u
}
