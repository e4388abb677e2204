/*
 * Test command that sets the volume visibility controller's contour flag to the Visible parameter.
 * The controller is fetched from the graphics interface store on each run, and its other flags are
 * left untouched.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("ShowExplorationContours", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    class ShowExplorationContoursCommand : ICommand
    {
        [Parameter] public bool Visible;

        void ICommand.Execute(IFullContext context)
        {
            IVolumeVisibilityController volViz = GraphicsInterface.GetGraphicsInterfaceStore().GetVolumeVisibilityInterface();
            volViz.IsContourEnabled = Visible;
        }
    }
}
