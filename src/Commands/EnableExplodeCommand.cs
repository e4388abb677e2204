/*
 * Test command that fetches the explode controller from the graphics interface store on each run
 * and sets its Enabled flag to the command's Enabled parameter.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("EnableExplode", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    class EnableExplodeCommand : ICommand
    {
        [Parameter] public bool Enabled;

        void ICommand.Execute(IFullContext context)
        {
            IExplodeController explodeController = GraphicsInterface.GetGraphicsInterfaceStore().GetExplodeInterface();
            explodeController.Enabled = Enabled;
        }
    }
}
