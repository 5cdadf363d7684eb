// Stand-in for Office's ribbon as Outlook draws it for an add-in: the add-in's ribbon XML
// (IRibbonExtensibility.GetCustomUI) for one window kind, drawn as a tool strip (its groups'
// buttons) and a context menu (the buttons of its context menus). Callbacks are called by name on
// the add-in's ribbon object with an IRibbonControl whose Context is the window's: the selection
// in the explorer, the Inspector in an item window. onLoad gets an IRibbonUI once per ribbon XML;
// getEnabled/getVisible/getLabel/getImage are asked again when the add-in invalidates a control
// and when the selection changes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace OutlookHost
{
    internal sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context)
        {
            Id = id;
            Context = context;
        }

        public string Id { get; }
        public dynamic Context { get; }
    }

    internal sealed class RibbonUI : IRibbonUI
    {
        // Raised for every window: the ribbons showing the control ask its callbacks again.
        public static event Action<string> Invalidated;

        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(ControlID);
    }

    internal sealed class Ribbon
    {
        private static readonly Dictionary<string, XElement> loaded = new Dictionary<string, XElement>();
        private readonly object extensibility;
        private readonly Func<object> context;
        private readonly Action<string> report;
        private readonly List<ToolStripItem> buttons = new List<ToolStripItem>();

        // The ribbon of the given id (e.g. Microsoft.Outlook.Explorer) from the add-in's ribbon
        // object, drawn on the strip and the menu; nothing when there is no ribbon object or XML.
        public Ribbon(IRibbonExtensibility extensibility, string ribbonId, Func<object> context, Action<string> report, ToolStrip strip, ToolStripDropDown menu)
        {
            this.extensibility = extensibility;
            this.context = context;
            this.report = report;
            XElement ui = extensibility == null ? null : Load(ribbonId);
            if (ui == null) return;
            XNamespace ns = ui.Name.Namespace;
            foreach (XElement group in ui.Descendants(ns + "group").Where(g => g.Ancestors(ns + "ribbon").Any()))
            {
                if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(new ToolStripLabel((string)group.Attribute("label") ?? "") { ForeColor = Color.Gray });
                foreach (XElement button in group.Descendants(ns + "button")) strip.Items.Add(Button(button, new ToolStripButton()));
            }
            foreach (XElement button in ui.Descendants(ns + "contextMenu").Descendants(ns + "button"))
                menu?.Items.Add(Button(button, new ToolStripMenuItem()));
            RibbonUI.Invalidated += Invalidate;
            strip.Disposed += (s, e) => RibbonUI.Invalidated -= Invalidate;
            Refresh();
        }

        // Asks the callbacks of every control again.
        public void Refresh()
        {
            foreach (ToolStripItem item in buttons) Update(item);
        }

        private void Invalidate(string id)
        {
            foreach (ToolStripItem item in buttons.Where(b => b.Name == id))
            {
                if (item.Owner != null && item.Owner.InvokeRequired) item.Owner.BeginInvoke(new Action(() => Update(item)));
                else Update(item);
            }
        }

        private XElement Load(string ribbonId)
        {
            lock (loaded)
            {
                if (!loaded.TryGetValue(ribbonId, out XElement ui))
                {
                    // A ribbon XML that fails to come or to parse is left out, as Office does.
                    try
                    {
                        string xml = ((IRibbonExtensibility)extensibility).GetCustomUI(ribbonId);
                        ui = string.IsNullOrEmpty(xml) ? null : XElement.Parse(xml);
                    }
                    catch (Exception e)
                    {
                        report("GetCustomUI(" + ribbonId + "): " + e.Message);
                    }
                    loaded[ribbonId] = ui;
                    string onLoad = (string)ui?.Attribute("onLoad");
                    if (onLoad != null) Call(onLoad, new RibbonUI());
                }
                return ui;
            }
        }

        private ToolStripItem Button(XElement element, ToolStripItem item)
        {
            item.Name = (string)element.Attribute("id");
            item.Tag = element;
            item.ToolTipText = (string)element.Attribute("screentip") ?? (string)element.Attribute("supertip");
            item.Click += (s, e) =>
            {
                string onAction = (string)element.Attribute("onAction");
                if (onAction != null) Call(onAction, Control(item));
                Refresh();
            };
            buttons.Add(item);
            return item;
        }

        private void Update(ToolStripItem item)
        {
            var element = (XElement)item.Tag;
            RibbonControl control = Control(item);
            item.Text = (string)Ask(element, "label", control) ?? item.Name;
            item.Visible = Flag(Ask(element, "visible", control));
            item.Enabled = Flag(Ask(element, "enabled", control));
            item.Image = Ask(element, "image", control) as Image;
        }

        private RibbonControl Control(ToolStripItem item) => new RibbonControl(item.Name, context());

        private static bool Flag(object value) => value == null || value is bool b && b || value is string s && s != "false" && s != "0";

        // The value of a property: through its get callback (getLabel...) when it has one, else as written.
        private object Ask(XElement element, string property, RibbonControl control)
        {
            string callback = (string)element.Attribute("get" + char.ToUpper(property[0]) + property.Substring(1));
            return callback != null ? Call(callback, control) : (string)element.Attribute(property);
        }

        private object Call(string name, object argument)
        {
            try
            {
                MethodInfo method = extensibility.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
                if (method == null) throw new MissingMethodException(extensibility.GetType().Name, name);
                return method.Invoke(extensibility, new[] { argument });
            }
            catch (Exception e)
            {
                report(name + ": " + (e is TargetInvocationException t ? t.InnerException : e).Message);
                return null;
            }
        }
    }
}
