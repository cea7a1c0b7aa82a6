/*
 * Login response fields; WaitForWWW parses them, and the token authorizes later balance requests.
 */
using System;
[Serializable]
public class UserWeb
{
    public string username;
    public string role;
    public string status;
    public string userId;
    public string token;
    public bool error;
    public string message;
}
