/*
 * Add-in entry point: Load asks the host's command manager to register the commands of the
 * executing assembly, and Unload does no work.
 */
using Melmedex.Core.Addins;
using System.Runtime.CompilerServices;

namespace Melmedex.Study.Presentation.TestingApi
{
    public class Addin : AddinBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromExecutingAssembly();
        }

        public override void Unload(AddinUnloadContext context)
        {
        }
    }
}
