// A stand-in for the host application's study model, tasks, presentation module and graphics
// interface, written from what the addin calls; it is not the real host.
using System;
using System.Collections.Generic;
using Ans.SceneGraph;
using Ans.SceneGraph.Properties;
using Ans.Vis.Core.Api;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;
using Melmedex.Study.Addin.GraphicsInterface.Interfaces;
using Melmedex.Study.Core.ExtensionMethods;
using Melmedex.Study.Core.Objects;
using Melmedex.Study.Tasks.Groups;
using Melmedex.UI.Toolkit;

namespace Melmedex.Study.Core.Objects
{
    /// <summary>
    /// An object of the study that the user made, with the properties that its panel shows.
    /// </summary>
    public class UserObject : DataObject
    {
        public readonly List<PropertyRecord> Properties = new List<PropertyRecord>();
    }
}

namespace Melmedex.Study.Core.Gui
{
    /// <summary>
    /// Names the control that shows a property.
    /// </summary>
    public class ExtensionGuiInformationAttribute : Attribute
    {
        public string GraphicsControl;
    }
}

namespace Melmedex.Study.Core.ExtensionMethods
{
    public static class DataObjectExtensions
    {
        public static DataReference GetDataReference(this DataObject dataObject) => new DataReference(dataObject);
    }
}

namespace Melmedex.Study.Tasks
{
    /// <summary>
    /// A step of the study's work, anchored on the user object that it works on.
    /// </summary>
    public class Task : DataObject
    {
        public UserObject Anchor;
    }
}

namespace Melmedex.Study.Tasks.Groups
{
    public class TaskGroup : DataObject
    {
        public readonly List<Task> Tasks = new List<Task>();
    }
}

namespace Melmedex.Study.Tasks.Logic.Queries
{
    public static class TaskQueries
    {
        public static DataReference GetAnchorObject(this Task task) => task.Anchor.GetDataReference();

        public static IEnumerable<Task> GetTasks(this TaskGroup taskGroup) => taskGroup.Tasks;
    }
}

namespace Melmedex.Study.Presentation
{
    public static class Bootstrap
    {
        public const string AnimationSynchronizerKey = "Animation";
    }

    public class PresentationRepository
    {
        public static readonly PresentationRepository Instance = new PresentationRepository();

        public IApi Vis;
    }
}

namespace Melmedex.Study.Presentation.Scene
{
    public class NavigationObserver
    {
        public static readonly NavigationObserver Instance = new NavigationObserver();

        public UserObject[] Selection = new UserObject[0];

        public void OnSelectionChanged(UserObject[] selection)
        {
            Selection = selection;
        }
    }
}

namespace Melmedex.Study.Presentation.Controls
{
    /// <summary>
    /// Gives the animation slider a quantity's value and range in the unit of the quantity (of the
    /// range's Min); each value carries its own unit, so the quantity's name is not needed here.
    /// </summary>
    public class AnimationQuantityToQuantityDouble
    {
        public AnimationQuantityToQuantityDouble(string quantityName)
        {
        }

        public object ToQuantity(object value) => new Quantity<double>(((Quantity)value).Value, ((Quantity)value).Unit);

        public object ToQuantityMinMax(Tuple<object, object> range)
        {
            Quantity min = (Quantity)range.Item1;
            return new Quantity<MinMax<double>>(new MinMax<double>(min.Value, ((Quantity)range.Item2).Value), min.Unit);
        }
    }

    /// <summary>
    /// Gives the animation slider a whole number's value and range, which have no unit.
    /// </summary>
    public class AnimationIntToQuantityConverter
    {
        public object ToQuantity(object value) => new Quantity<double>((int)value, "");

        public object ToQuantityMinMax(Tuple<object, object> range) => new Quantity<MinMax<double>>(new MinMax<double>((int)range.Item1, (int)range.Item2), "");
    }
}

namespace Melmedex.Study.Addin.GraphicsInterface.Interfaces
{
    public interface IExplodeController
    {
        bool Enabled { get; set; }
        double Percent { get; set; }
    }

    public interface IVolumeVisibilityController
    {
        bool IsContourEnabled { get; set; }
        bool IsLicEnabled { get; set; }
        bool IsMinMaxEnabled { get; set; }
        bool IsStreamlineEnabled { get; set; }
    }
}

namespace Melmedex.Study.Addin.GraphicsInterface
{
    /// <summary>
    /// Keeps the explode settings that the graphics would show.
    /// </summary>
    class ExplodeController : IExplodeController
    {
        public bool Enabled { get; set; }
        public double Percent { get; set; }
    }

    /// <summary>
    /// Keeps which displays of volume results the graphics would show.
    /// </summary>
    class VolumeVisibilityController : IVolumeVisibilityController
    {
        public bool IsContourEnabled { get; set; }
        public bool IsLicEnabled { get; set; }
        public bool IsMinMaxEnabled { get; set; }
        public bool IsStreamlineEnabled { get; set; }
    }

    public class GraphicsInterfaceStore
    {
        readonly IExplodeController explodeController = new ExplodeController();
        readonly IVolumeVisibilityController volumeVisibilityController = new VolumeVisibilityController();

        public IExplodeController GetExplodeInterface() => explodeController;

        public IVolumeVisibilityController GetVolumeVisibilityInterface() => volumeVisibilityController;
    }

    /// <summary>
    /// Hands out the store that the host set going.
    /// </summary>
    public static class GraphicsInterface
    {
        public static GraphicsInterfaceStore Store;

        public static GraphicsInterfaceStore GetGraphicsInterfaceStore() => Store;
    }
}
