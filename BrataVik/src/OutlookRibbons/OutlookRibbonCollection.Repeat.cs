using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;

namespace OutlookRibbons
{
	[GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
	[DefaultMember("Item")]
	[DebuggerNonUserCode]
	internal sealed class OutlookRibbonCollection : RibbonCollectionBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal OutlookRibbonCollection GetInspectorRibbon(Inspector inspector)
		{
			return GetRibbonContextCollection<OutlookRibbonCollection>(inspector);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		internal OutlookRibbonCollection GetExplorerRibbon(Explorer explorer)
		{
			return GetRibbonContextCollection<OutlookRibbonCollection>(explorer);
		}
	}
}
