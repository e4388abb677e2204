/*
 * Test command that copies the Visible parameter into the IsMinMaxEnabled flag of the volume
 * visibility controller. The controller is fetched from the graphics interface store each time the
 * command runs.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("ShowExplorationMinMax", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    class ShowExplorationMinMaxCommand : ICommand
    {
        [Parameter] public bool Visible;

        void ICommand.Execute(IFullContext context)
        {
            IVolumeVisibilityController volViz = GraphicsInterface.GetGraphicsInterfaceStore().GetVolumeVisibilityInterface();
            volViz.IsMinMaxEnabled = Visible;
        }
    }
}
