/// <summary>
/// Three states in order, UNCOMPLETED, COMPLETED, REWARDED, numbered 0 to 2.
/// </summary>
public enum State
{
    UNCOMPLETED,
    COMPLETED,
    REWARDED
}
