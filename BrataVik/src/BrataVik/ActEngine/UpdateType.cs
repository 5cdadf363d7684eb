/*
 * Declares three int-backed update modes with fixed numeric values; None is the default.
 */
namespace BrataVik.ActEngine {
    public enum UpdateType : int {
        None = 0,
        Overwrite = 1,
        OverwriteIfBlank = 2,
    }
}
