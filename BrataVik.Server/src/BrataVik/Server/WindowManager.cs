/*
 * Watches the application's message queue for the Act record history dialog and raises
 * OnHistoryWindowOpen once for each opening of it. Registered as a message filter, it checks each
 * message's window handle, and HistoryWindowFound stays set until that dialog closes.
 */
using Act.UI.History;
using Norreren.Utilities.Outlook;
using System.Windows.Forms;

namespace BrataVik.Server
{
    public delegate void HistoryWindowOpenEventHandler(NuRecordHistoryDialog historyForm);

    public class WindowManager : IMessageFilter
    {
        public bool ActivityWindowFound { get; private set; }
        public bool HistoryWindowFound { get; private set; }

        public event HistoryWindowOpenEventHandler OnHistoryWindowOpen;
        protected virtual void HistoryWindowOpened(NuRecordHistoryDialog form)
        {
            if (OnHistoryWindowOpen != null)
            {
                OnHistoryWindowOpen.Invoke(form);
            }
        }

        public WindowManager()
        {
        }

        /// <summary>
        /// Maps the message's window handle to a managed control; only a NuRecordHistoryDialog not
        /// already being tracked sets the flag, hooks FormClosed to reset it, and raises the event.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            Control uiControl = Control.FromHandle(m.HWnd);
            if (uiControl != null)
            {
                NuRecordHistoryDialog uiHistory = uiControl as NuRecordHistoryDialog;
                if (uiHistory != null && !HistoryWindowFound)
                {
                    HistoryWindowFound = true;
                    uiHistory.FormClosed += (sender, e) => HistoryWindowFound = false;
                    HistoryWindowOpened(uiHistory);
                }
            }
            // Returning false lets every message go on to normal dispatch.
            return false;
        }

        
    }
}
