/*
 * Test command that writes the Percent parameter straight into the explode controller from the
 * graphics interface store. Nothing here checks or clamps the value, so it is passed on exactly as
 * given.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("ExplodePercent", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    class ExplodePercentCommand : ICommand
    {
        [Parameter] public double Percent;

        void ICommand.Execute(IFullContext context)
        {
            IExplodeController explodeController = GraphicsInterface.GetGraphicsInterfaceStore().GetExplodeInterface();
            explodeController.Percent = Percent;
        }
    }
}
