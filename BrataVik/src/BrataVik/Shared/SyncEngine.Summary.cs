namespace BrataVik.Shared
{
    using System.Windows.Forms;

    using Act.Framework;
    using Act.Framework.Activities;
    using Act.Framework.Connections;
    using Act.Framework.Contacts;
    using Act.Framework.Exceptions;
    using Act.Framework.Groups;
    using Act.Framework.Lookups;
    using Act.Framework.MutableEntities;
    using Act.Shared;
    using Act.Shared.Collections;
    using Act.Shared.Exceptions;

    using DevExpress.XtraRichEdit;

    using Microsoft.Office.Interop.Outlook;

    using _Application = Microsoft.Office.Interop.Outlook._Application;

    /// <summary>
    /// This class encapsulates all logic required to synchronize activities between an
    /// act! contact database and Microsoft Outlook.
    /// </summary>
    public sealed partial class SyncEngine
    {
    }
}
