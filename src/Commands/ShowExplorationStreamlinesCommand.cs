/*
 * Test command that sets the volume visibility controller's streamline flag to the Visible
 * parameter. The controller is fetched from the graphics interface store on each run, and the
 * other visibility flags stay as they were.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("ShowExplorationStreamlines", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    class ShowExplorationStreamlinesCommand : ICommand
    {
        [Parameter] public bool Visible;

        void ICommand.Execute(IFullContext context)
        {
            IVolumeVisibilityController volViz = GraphicsInterface.GetGraphicsInterfaceStore().GetVolumeVisibilityInterface();
            volViz.IsStreamlineEnabled = Visible;
        }
    }
}
