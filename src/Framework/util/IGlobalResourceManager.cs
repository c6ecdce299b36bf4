namespace JalvaTor.Framework.util
{
    /// <summary>
    /// The text service: the localised text of a resource key, or the key itself.
    /// </summary>
    public interface IGlobalResourceManager
    {
        string GetString(string alias);
    }
}
