// Stand-in for Microsoft.Office.Core (office.dll): the ribbon interfaces an add-in implements or is
// handed (IRibbonExtensibility, IRibbonUI, IRibbonControl), the application's language settings and
// the command bar interfaces the add-in calls. The host (Outlook) implements IRibbonUI and
// IRibbonControl; the in-memory Outlook implements LanguageSettings and CommandBars.
using System;
using System.Globalization;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        // The window the control sits in: a Selection in an explorer, an Inspector in an open item.
        dynamic Context { get; }
    }

    public enum MsoAppLanguageID
    {
        msoLanguageIDUI = 2
    }

    public interface LanguageSettings
    {
        LanguageIDs LanguageID { get; }
    }

    // The LanguageID[id] indexed property of LanguageSettings.
    public sealed class LanguageIDs
    {
        internal LanguageIDs() { }

        // The language the user interface shows: the UI culture of the process.
        public int this[MsoAppLanguageID id]
        {
            get { return CultureInfo.CurrentUICulture.LCID; }
        }
    }

    public enum MsoControlType
    {
        msoControlButton = 1
    }

    public enum MsoButtonStyle
    {
        msoButtonIconAndCaption = 3
    }

    public interface CommandBars
    {
        CommandBar this[object Index] { get; }
    }

    public interface CommandBar
    {
        bool Visible { get; set; }
        CommandBarControls Controls { get; }
    }

    public interface CommandBarControls
    {
        CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary);
    }

    public interface CommandBarControl
    {
        string Caption { get; set; }
    }

    public interface CommandBarButton : CommandBarControl
    {
        MsoButtonStyle Style { get; set; }
        void PasteFace();
    }

    // An explorer's command bars. Outlook's explorers no longer carry the old menu bars, so the
    // collection is empty and asking for a bar by name fails as Office does for an unknown bar.
    internal sealed class NoCommandBars : CommandBars
    {
        public CommandBar this[object Index]
        {
            get { throw new ArgumentException("The command bar '" + Index + "' does not exist."); }
        }
    }
}
