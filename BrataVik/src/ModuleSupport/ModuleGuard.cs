/*
 * The constructor passes each new instance to UxIE9XNbxuVoOXjaDcd, while Initialize and the static
 * constructor have empty bodies.
 */
namespace ModuleSupport
{
    internal partial class ModuleGuard
    {
        private static bool initialized;

        /// <summary>
        /// Calling this empty method still triggers the static constructor, and NoInlining keeps
        /// the call from being inlined away.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModuleGuard()
        {
            UxIE9XNbxuVoOXjaDcd(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static ModuleGuard()
        {
        }
    }
}
