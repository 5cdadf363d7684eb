using Outlook = Microsoft.Office.Interop.Outlook;

namespace Navigation
{
    /// <summary>
    /// Shows the Outlook items that Act! asks for (InteropServerProcessor's Open command).
    /// </summary>
    public static class ItemNavigator
    {
        /// <summary>The Outlook the add-in runs in; the add-in sets it when it starts.</summary>
        public static Outlook.Application Application { get; set; }

        /// <summary>Opens the item with the given entry id in its own window.</summary>
        public static void MoveTo(object entryId)
        {
            dynamic item = Application.Session.GetItemFromID((string)entryId);
            item.Display();
        }
    }
}
