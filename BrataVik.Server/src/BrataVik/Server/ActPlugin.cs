using System.Windows.Forms;
using Act.UI;

namespace BrataVik.Server
{
    /// <summary>
    /// The entry class Act! loads: while the plug-in is loaded, ServerProcessor answers the add-in's
    /// commands and WindowManager watches the window messages.
    /// </summary>
    public class ActPlugin : IPlugin
    {
        private ServerProcessor _server;
        private WindowManager _windowManager;

        public void OnLoad(ActApplication application)
        {
            _server = new ServerProcessor(application);
            _server.StartServer();
            _windowManager = new WindowManager();
            Application.AddMessageFilter(_windowManager);
        }

        public void OnUnLoad()
        {
            Application.RemoveMessageFilter(_windowManager);
            _server.Dispose();
        }
    }
}
