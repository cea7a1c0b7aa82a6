/// <summary>
/// Lazily creates one T through its parameterless constructor on the first Instance read, then
/// returns that same object on every later read.
/// </summary>
public abstract class Singleton<T> where T : new()
{
    private static T instance;

    protected Singleton() { }

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }


}
