/// <summary>
/// Balance change that PushValueForUser serializes with JsonUtility as the JSON request body.
/// </summary>
public class ValueAction
{
    public string action;
    public int value;
    public string type;
}
