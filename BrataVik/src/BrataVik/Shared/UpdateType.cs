/*
 * Update modes None 0, Overwrite 1 and OverwriteIfBlank 2; the last three names alias values 1 and
 * 2.
 */
namespace BrataVik.Shared
{
    public enum UpdateType
    {
        None,
        Overwrite,
        OverwriteIfBlank,
        DONT_OVERWRITE = Overwrite,
        OVERWRITE_NULL = OverwriteIfBlank,
        OverwriteOnlyNotEmptyValues = OverwriteIfBlank
    }
}
