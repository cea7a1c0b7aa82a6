/// <summary>
/// Three states, none, add and done; none is the default 0.
/// </summary>
public enum type
{
    none,
    add,
    done
}
