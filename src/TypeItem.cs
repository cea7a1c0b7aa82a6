/// <summary>
/// An enum without members, leaving only the default value 0.
/// </summary>
public enum TypeItem
{
}
