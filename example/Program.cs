// The example host: it does the host application's part with the stand-in in stubs/. It sets the
// host going, opens a small study, loads the addin and runs each argument as a command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ans.Vis.Core;
using Ans.Vis.Core.Api;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Expressions;
using Melmedex.Core.Units;
using Melmedex.Study.Addin.GraphicsInterface;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;
using Melmedex.Study.Core.ExtensionMethods;
using Melmedex.Study.Core.Gui;
using Melmedex.Study.Core.Objects;
using Melmedex.Study.Presentation;
using Melmedex.Study.Presentation.Scene;
using Melmedex.Study.Presentation.TestingApi;
using Melmedex.Study.Tasks;
using Melmedex.Study.Tasks.Groups;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

namespace Example
{
    /// <summary>
    /// Keeps the host's state in static fields: Context and Addin live for the whole process, while
    /// Start replaces the rest on each call.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Run looks each command up in this context's CommandManager; the tests expect it to hold
        /// the addin's commands once Start has called Addin.Load.
        /// </summary>
        public static readonly AddinLoadContext Context = new AddinLoadContext();
        public static readonly Addin Addin = new Addin();
        /// <summary>
        /// The same object that the synchronizer factory hands out under
        /// Bootstrap.AnimationSynchronizerKey, so Slider sees what was set through it.
        /// </summary>
        public static Animation Animation;
        public static List<DataObject> Study;

        /// <summary>
        /// Sets the stand-in host going, opens the study and loads the addin.
        /// </summary>
        public static void Start()
        {
            // Each call sets up a fresh window, graphics store, empty selection and animation, so
            // every test starts from the same state.
            UIManager.Instance.MainWindow = new FrameWindow();
            GraphicsInterface.Store = new GraphicsInterfaceStore();
            NavigationObserver.Instance.Selection = new UserObject[0];
            Api vis = new Api();
            vis.SynchronizerFactory.Register(Bootstrap.AnimationSynchronizerKey, Animation = new Animation());
            PresentationRepository.Instance.Vis = vis;

            // Min is in seconds and Max in milliseconds; the tests expect the slider to read 0 to
            // 1.5 s, the range in Min's unit.
            QuantitySpec time = new QuantitySpec { QuantityName = "Time", Min = new Quantity(0, "s"), Max = new Quantity(1500, "ms") };
            UserObject transient = Object("Transient", "AnimationSliderControl", new ExpressionSpec<Quantity> { ElementSpec = time }, new Expression<Quantity> { Value = new Quantity(0.5, "s") });
            UserObject steps = Object("Steps", "AnimationSliderControl", new IntegerSpec<int> { Min = 1, Max = 10 }, 4);
            // Unbounded has no Max and Plain is shown by a TextControl; in the tests, composing
            // either one leaves the slider unchanged.
            UserObject unbounded = Object("Unbounded", "AnimationSliderControl", new IntegerSpec<int> { Min = 1 }, 4);
            UserObject plain = Object("Plain", "TextControl", new IntegerSpec<int> { Min = 1, Max = 10 }, 7);
            // Mesh is the group's first task, so composing Group selects its anchor, Transient.
            TaskGroup group = new TaskGroup { Name = "Group" };
            group.Tasks.Add(new Task { Name = "Mesh", Anchor = transient });
            group.Tasks.Add(new Task { Name = "Post", Anchor = plain });
            // Solve is a task outside any group, anchored on Steps; Empty is a group with no
            // tasks.
            Study = new List<DataObject> { transient, steps, unbounded, plain, new Task { Name = "Solve", Anchor = steps }, group, new TaskGroup { Name = "Empty" } };

            Addin.Load(Context);
        }

        /// <summary>
        /// Builds a user object with one property whose spec names the control that shows it,
        /// replacing any extension attributes the spec had.
        /// </summary>
        static UserObject Object(string name, string graphicsControl, DataSpec spec, object value)
        {
            spec.ExtensionAttributes = new Attribute[] { new ExtensionGuiInformationAttribute { GraphicsControl = graphicsControl } };
            UserObject userObject = new UserObject { Name = name };
            userObject.Properties.Add(new PropertyRecord { PropertySpec = spec, PropertyValue = value });
            return userObject;
        }

        /// <summary>
        /// Runs one command line, "Namespace.Name Param=Value ...".
        /// </summary>
        public static void Run(string line)
        {
            // Dropping empty entries lets words be split by several spaces; the first word is the
            // command name.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (string word in words.Skip(1))
            {
                // Splits at the first '=' only, so a value may itself contain '='.
                string[] pair = word.Split('=', 2);
                // Flags are tried before numbers and both before names, so "Percent=35" gives the
                // double 35, and a study object named "true" or "12" cannot be referred to.
                if (bool.TryParse(pair[1], out bool flag))
                    values[pair[0]] = flag;
                else if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                    values[pair[0]] = number;
                else
                    // Any other value names a study object; a name that names nothing binds to nothing.
                    values[pair[0]] = Study.FirstOrDefault(o => o.Name == pair[1]).GetDataReference();
            }
            // A parameter that was not given takes its [Parameter] Default inside
            // CommandManager.Run.
            Context.CommandManager.Run(words[0], values);
        }

        /// <summary>
        /// The names in the navigation selection.
        /// </summary>
        public static string Selection() => string.Join(", ", NavigationObserver.Instance.Selection.Select(o => o.Name));

        /// <summary>
        /// The animation slider's range and value with their units.
        /// </summary>
        public static string Slider()
        {
            // The range stays null until a command sets it.
            if (Animation.AnimationRange == null)
                return "not set";
            // An empty unit leaves stray spaces: for Steps, "1 to 10 , value 4 " becomes "1 to 10,
            // value 4"; the invariant format writes 1.5, not 1,5.
            return FormattableString.Invariant($"{Animation.AnimationRange.Value.Min} to {Animation.AnimationRange.Value.Max} {Animation.AnimationRange.Unit}, value {Animation.CurrentAnimationValue.Value} {Animation.CurrentAnimationValue.Unit}").Replace(" ,", ",").Trim();
        }

        static void Main(string[] args)
        {
            // So that Percent prints with a dot in the lines below under every system culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Start();
            Console.WriteLine("study: " + string.Join(", ", Study.Select(o => o.Name)));
            // Each argument is one whole command line.
            foreach (string line in args)
            {
                Run(line);
                IExplodeController explode = GraphicsInterface.Store.GetExplodeInterface();
                IVolumeVisibilityController volume = GraphicsInterface.Store.GetVolumeVisibilityInterface();
                Console.WriteLine($"> {line}");
                Console.WriteLine($"  explode: enabled {explode.Enabled}, percent {explode.Percent}");
                Console.WriteLine($"  volume: contours {volume.IsContourEnabled}, line-integral {volume.IsLicEnabled}, min/max {volume.IsMinMaxEnabled}, streamlines {volume.IsStreamlineEnabled}");
                Console.WriteLine($"  selection: {Selection()}");
                Console.WriteLine($"  animation: {Slider()}");
            }
            Addin.Unload(new AddinUnloadContext());
        }
    }
}
