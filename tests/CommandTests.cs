/*
 * Checks, through Host.Start and Host.Run, that loading the addin registers seven commands, that
 * each display command changes only its own explode or volume setting, and that ComposeSceneFor
 * sets the navigation selection and the animation slider for tasks, groups and user objects.
 */
using System.Linq;
using Example;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the addin's commands as the example host does, each test on a newly started host; the
    /// host's state is shared, so the tests stay in this one class, which xunit runs in sequence.
    /// </summary>
    public class CommandTests
    {
        readonly IExplodeController explode;
        readonly IVolumeVisibilityController volume;

        /// <summary>
        /// xunit makes a new instance for each test, so Start runs before each one; the controllers
        /// are taken after it, since Start replaces the store.
        /// </summary>
        public CommandTests()
        {
            Host.Start();
            explode = GraphicsInterface.Store.GetExplodeInterface();
            volume = GraphicsInterface.Store.GetVolumeVisibilityInterface();
        }

        /// <summary>
        /// The order here is the index that DisplayCommandChangesItsOwnStateOnly passes: 0 Enabled,
        /// 1 Percent, 2 contours, 3 line-integral, 4 min/max, 5 streamlines.
        /// </summary>
        object[] DisplayState() => new object[] { explode.Enabled, explode.Percent, volume.IsContourEnabled, volume.IsLicEnabled, volume.IsMinMaxEnabled, volume.IsStreamlineEnabled };

        [Fact]
        public void LoadRegistersTheSevenCommands()
        {
            string[] expected = { "ComposeSceneFor", "EnableExplode", "ExplodePercent", "ShowExplorationContours", "ShowExplorationLic", "ShowExplorationMinMax", "ShowExplorationStreamlines" };
            // Keys are "Namespace.Name"; sorting them makes the comparison independent of
            // registration order.
            Assert.Equal(expected.Select(name => "Presentation." + name), Host.Context.CommandManager.Commands.Keys.OrderBy(name => name));
        }

        // Everything starts on, so a command that turned off more than its own state would show.
        [Theory]
        [InlineData("Presentation.EnableExplode Enabled=false", 0, false)]
        [InlineData("Presentation.ExplodePercent Percent=35", 1, 35.0)]
        [InlineData("Presentation.ShowExplorationContours Visible=false", 2, false)]
        [InlineData("Presentation.ShowExplorationLic Visible=false", 3, false)]
        [InlineData("Presentation.ShowExplorationMinMax Visible=false", 4, false)]
        [InlineData("Presentation.ShowExplorationStreamlines Visible=false", 5, false)]
        public void DisplayCommandChangesItsOwnStateOnly(string line, int index, object value)
        {
            explode.Enabled = volume.IsContourEnabled = volume.IsLicEnabled = volume.IsMinMaxEnabled = volume.IsStreamlineEnabled = true;
            // Percent starts at 10 so that setting 35 shows as a change.
            explode.Percent = 10;
            object[] expected = DisplayState();
            expected[index] = value;

            Host.Run(line);

            Assert.Equal(expected, DisplayState());
        }

        [Fact]
        public void ComposeSceneForTaskGroupSelectsFirstAnchorAndSetsSliderInMinUnit()
        {
            // Group's first task, Mesh, is anchored on Transient, whose range of 0 s to 1500 ms
            // shows as 0 to 1.5 s.
            Host.Run("Presentation.ComposeSceneFor DataReference=Group TimeDelayInMilliSeconds=0");

            Assert.Equal("Transient", Host.Selection());
            Assert.Equal("0 to 1.5 s, value 0.5 s", Host.Slider());
        }

        // Each case starts from the scene that Transient composes, so what stays can be seen.
        [Theory]
        [InlineData("Solve", "Steps", "1 to 10, value 4")]
        [InlineData("Steps", "Steps", "1 to 10, value 4")]
        [InlineData("Unbounded", "Unbounded", "0 to 1.5 s, value 0.5 s")]
        [InlineData("Plain", "Plain", "0 to 1.5 s, value 0.5 s")]
        [InlineData("Empty", "Transient", "0 to 1.5 s, value 0.5 s")]
        [InlineData("Nowhere", "Transient", "0 to 1.5 s, value 0.5 s")]
        public void ComposeSceneForSelectsTargetAndSetsSliderOnlyFromABoundedRecord(string reference, string selection, string slider)
        {
            // Solve selects its anchor, Steps; Unbounded and Plain select themselves but keep
            // Transient's slider; Empty and Nowhere change neither.
            Host.Run("Presentation.ComposeSceneFor DataReference=Transient TimeDelayInMilliSeconds=0");

            Host.Run($"Presentation.ComposeSceneFor DataReference={reference} TimeDelayInMilliSeconds=0");

            Assert.Equal(selection, Host.Selection());
            Assert.Equal(slider, Host.Slider());
        }
    }
}
