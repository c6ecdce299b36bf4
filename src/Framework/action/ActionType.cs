namespace JalvaTor.Framework.action
{
    /// <summary>The mode an editor opens in (its formMode): a new model or a stored one.</summary>
    public static class ActionType
    {
        public const uint ADD = 0;
        public const uint EDIT = 1;
    }
}
