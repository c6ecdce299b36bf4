
/*
 * Lists three file operations with explicit values: Update 0, New 1, Remove 2.
 */
namespace JalvaTor.Carnet.models
{
    public enum FileOperationEnum
    {
        Update = 0,
        New = 1,
        Remove = 2,
    }
}
