// The add-in's skin colour helper, which is not in the sources: EntityLinkForm and
// CreateContactForm tint their grid cells with it.
using System.Drawing;

namespace SkinColorAccess
{
    internal static class SkinColorResolver
    {
        /// <summary>The window colour of the current skin; the DevExpress stand-in draws plain
        /// WinForms controls, so that is the system's window colour.</summary>
        public static Color GetSkinColor()
        {
            return SystemColors.Window;
        }
    }
}
