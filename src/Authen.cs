/// <summary>
/// Login credentials that LoginGame serializes with JsonUtility as the request body.
/// </summary>
public class Authen
{
    public string username;
    public string password;
    public bool error;
    public string message;
}
