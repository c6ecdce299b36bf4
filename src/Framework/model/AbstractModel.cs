namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Base of every stored or serialised model: a description for lists and logs, and a
    /// shallow copy that keeps the runtime type.
    /// </summary>
    public abstract class AbstractModel
    {
        public abstract string getDescription();

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
