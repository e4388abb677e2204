// A stand-in for the host application's user interface (main window and property panel), written
// from what the addin calls; it is not the real host and needs no GUI toolkit.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Study.Core.Objects;

namespace Melmedex.UI
{
    public class UIManager
    {
        public static readonly UIManager Instance = new UIManager();

        public object MainWindow;
    }
}

namespace Melmedex.UI.Views
{
    /// <summary>
    /// Runs work for its window; this stand-in has no UI thread, so the work runs at once on the
    /// caller's thread.
    /// </summary>
    public class Window
    {
        public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);
    }

    public class FrameWindow
    {
        public readonly Window Window = new Window();
    }
}

namespace Melmedex.UI.Toolkit
{
    public class PropertyRecord
    {
        public DataSpec PropertySpec;
        public object PropertyValue;
    }

    public class PropertyPanelModel
    {
        public static readonly PropertyPanelModel Instance = new PropertyPanelModel();

        /// <summary>
        /// The property records of the referenced user object; nothing else has any.
        /// </summary>
        public IEnumerable<PropertyRecord> GetRecords(DataReference dataReference)
        {
            return dataReference.TryBind(out UserObject userObject) ? userObject.Properties : Enumerable.Empty<PropertyRecord>();
        }
    }
}
