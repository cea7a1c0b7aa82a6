/// <summary>
/// Registration fields that RegistAccount serializes with JsonUtility as the request's JSON body.
/// </summary>
public class RegistObj
{
    public string username;
    public string password;
    public string password2;
}
