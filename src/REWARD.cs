/// <summary>
/// Fifteen values, Daily0 to Daily9 then Lucky0 to Lucky4, numbered 0 to 14.
/// </summary>
public enum REWARD
{
    Daily0,
    Daily1,
    Daily2,
    Daily3,
    Daily4,
    Daily5,
    Daily6,
    Daily7,
    Daily8,
    Daily9,
    Lucky0,
    Lucky1,
    Lucky2,
    Lucky3,
    Lucky4
}
