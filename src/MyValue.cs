/*
 * Balance totals and the server's error flag, parsed from balance-read JSON responses.
 */
using System;

[Serializable]
public class MyValue
{
    public int gold;
    public int crack;
    public int diamond;
    public bool error;
    public string message;
}
