namespace Meldanor.Utility
{
    /// <summary>A value that may or may not be present.</summary>
    public interface IMaybeHas<T>
    {
        bool TryGetValue(out T value);
    }
}
