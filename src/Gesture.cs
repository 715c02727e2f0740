/// <summary>
/// 手势提示姿势，序号与子物体顺序一致
/// </summary>
public enum Gesture
{
    Gesture_0 = 0,
    Gesture_1 = 1,
    Gesture_2 = 2,
    Gesture_3 = 3
}
