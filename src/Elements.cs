/// <summary>
/// Map element kinds with explicit integer values. Casts between ints and members rely on these
/// exact numbers, so changing one alters which element an int denotes. No member equals zero, so a
/// default-initialized value is not a named element.
/// </summary>
public enum Elements {
    emtpyChar = 46,
    wall = 9608,
    invWall = 9642,
    upWall = 9633,
    entry = 164,
    exit = 62,
    nextLevel = 126,
    pathToNextLevel = 8230,
    levelSelector = 8225,
    pathToLevelSelector = 8224,
    advanceWall = 166,
    infoLevel = 9824,
    gotoLevel = 9830,
    infoBlock = 9829,
    scale = 9827,
    door = 61,
    doorPremium = 8776,
    ArrowUp = 8607,
    ArrowDown = 8609,
    ArrowLeft = 8606,
    ArrowRight = 8608,
    ObstacleFire = 402,
    ObstacleIce = 238,
    ObstacleAir = 226,
    ObstacleStone = 349,
    Tools = 64,
    UI_Shortcut_extend = 223,
    UI_Shortcut_amo = 222,
    UI_Shortcut_skin = 230,
    SaveRobotQuest = 33
}
