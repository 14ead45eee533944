/// <summary>
/// Block kinds with explicit, non-consecutive integer values. Code that casts between ints and
/// these members depends on each exact value, so renumbering changes that mapping.
/// </summary>
public enum BlockType {
    HORIZONTAL = 35,
    VERTICAL = 36,
    HORIZONTAL_ALL = 167,
    HORIZONTAL_ALL_2 = 165,
    VERTICAL_ALL = 163,
    VERTICAL_ALL_2 = 162,
    OMNI_ALL = 37,
    OMNI_ALL_2 = 177,
    OMNI_ALL_3 = 358,
    ALONE_LEFT = 8592,
    ALONE_DOWN = 8595,
    ALONE_RIGHT = 8594,
    ALONE_UP = 8593,
    ALONE_HORIZONTAL = 8596,
    ALONE_VERTICAL = 8597,
    ALONE_OMNI = 43,
    RECEPTOR_WALL = 9679,
    RECEPTOR = 169,
    RECEPTOR_ACTIVATOR = 9674
}
