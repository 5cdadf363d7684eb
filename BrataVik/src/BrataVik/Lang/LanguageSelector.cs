/*
 * Selects and reports the UI language and serves localized strings from the embedded LangStrings
 * resources through one lazily created shared instance. Its constructor builds the ResourceManager
 * that GetString reads, and SetCurrentCulture switches the calling thread's cultures, which
 * IsFrench then reflects.
 */
#pragma warning disable
using System;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;

namespace BrataVik.Lang
{
    public class LanguageSelector
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

        [DllImport("user32.dll")]
        private static extern IntPtr GetKeyboardLayout(uint idThread);

        private static readonly object oLock = new object();
        private bool isEnglish;
        private static LanguageSelector instance;

        private static CultureInfo cultureInfo;
        private static ResourceManager resourceManager;

        public bool IsEnglish
        {
            get => isEnglish;

            private set => isEnglish = value;
        }

        public bool IsFrench
        {
            // A substring test, so "fr-FR" and "fr-CA" both count as French.
            get => Thread.CurrentThread.CurrentUICulture.Name.Contains("fr");
        }

        public static LanguageSelector GetInstance
        {
            get
            {
                // The lock stops two threads from each creating an instance on first access.
                lock (oLock)
                {
                    if (instance == null)
                        instance = new LanguageSelector();

                    return instance;
                }
            }
        }

        /// <summary>
        /// Only the calling thread changes. GetCultureInfo throws for an id it cannot map to a
        /// culture.
        /// </summary>
        public void SetCurrentCulture(int languageId)
        {
            CultureInfo ci;

            ci = CultureInfo.GetCultureInfo(languageId);
            var threadObj = Thread.CurrentThread;
            threadObj.CurrentCulture = ci;
            threadObj.CurrentUICulture = ci;
        }

        private CultureInfo GetCurrentKeyboardLayout()
        {
            try
            {
                var foregroundWindow = GetForegroundWindow();
                // The return value is the window's thread id, not a process id, which is what
                // GetKeyboardLayout expects.
                var processId = GetWindowThreadProcessId(foregroundWindow, IntPtr.Zero);
                var keyboardLayout = GetKeyboardLayout(processId);

                // The low 16 bits of the layout handle hold the language id: for example,
                // 0x04070407 & 0xFFFF gives 0x0407.
                var languageId = keyboardLayout.ToInt32() & 0xFFFF;
                return new CultureInfo(languageId);
            }
            catch
            {
                // default langue en napas actuellement sur keyboard layout
                return new CultureInfo(1033);
            }
        }

        private LanguageSelector()
        {
            resourceManager = new ResourceManager("BrataVik.Lang.LangStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Récupérer dynamiquement la valeur d'une key de dictionnaire
        /// </summary>
        public string GetString(string Name)
        {
            try
            {
                // Any exception here falls back to the invariant culture (empty name) on the next
                // attempt.
                return resourceManager.GetString(Name, cultureInfo);
            }
            catch
            {
                try
                {
                    return resourceManager.GetString(Name, new CultureInfo(""));
                }
                catch
                {
                }
            }

            // Reached only when both lookups threw.
            return "";
        }
    }
}
