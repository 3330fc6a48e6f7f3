/// <summary>
/// Declares two enums; their members number from zero in listed order.
/// </summary>
public enum PStatus {SPACE, ATMOSPHERE, PLANET, ROLL, JUMP, DOUBLE_JUMP, HIT, STATIC, START, BAILE, MUERTE}
public enum Difficulty {NORMAL, EASY}
