/// <summary>
/// Two turning senses; Clockwise is 0 and so the default value.
/// </summary>
public enum RotateDirection
{
    Clockwise,
    Counter_Clockwise
}
