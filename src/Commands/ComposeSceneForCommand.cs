/*
 * Test command that brings a data item into view and sets the animation slider to match it.
 * Execute calls ComposeScene through the main window's Invoke, then blocks the calling thread for
 * the configured delay, which defaults to 2000 ms. ComposeScene resolves the reference to a user
 * object, either directly, through a task's anchor object, or through the first task of a task
 * group. It makes that object the navigation selection. It then looks for the object's one
 * property record marked for an animation slider control, converts the record's value and min/max
 * bounds, and writes both into the visualization's animation synchronizer. Each lookup that finds
 * nothing returns early, so the selection can change even when the slider is left as it was.
 */
using Ans.SceneGraph.Properties;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Ans.Vis.Core;
using Ans.Vis.Core.Api;
using Ans.Vis.Core.Synchronize;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Expressions;
using Melmedex.Core.Units;
using Melmedex.Study.Presentation.Controls;
using Melmedex.Study.Presentation.Scene;
using Melmedex.Study.Core.ExtensionMethods;
using Melmedex.Study.Core.Objects;
using Melmedex.Study.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Study.Core.Gui;
using Melmedex.Study.Tasks.Groups;
using Melmedex.Study.Tasks.Logic.Queries;
using Melmedex.UI.Views;
using Ans.SceneGraph;

namespace Melmedex.Study.Presentation.TestingApi.Commands
{
    [Command("ComposeSceneFor", Exposure = ExposureLevel.Test, Namespace = "Presentation")]
    internal class ComposeSceneForCommand : ICommand
    {
        /// <summary>
        /// May bind to a user object, a task or a task group; any other binding leaves the scene
        /// untouched.
        /// </summary>
        [Parameter] public DataReference DataReference;
        /// <summary>
        /// The sleep starts only after Invoke has returned, so the caller waits this long beyond
        /// the scene update itself.
        /// </summary>
        [Parameter(Default = 2000)] public int TimeDelayInMilliSeconds;

        void ICommand.Execute(IFullContext context)
        {
            // The cast requires the main window to be a FrameWindow; any other window type throws
            // InvalidCastException here.
            FrameWindow mainWindow = (FrameWindow)UIManager.Instance.MainWindow;
            // Null arguments are passed because ComposeScene takes no parameters.
            mainWindow.Window.Invoke(new System.Action(ComposeScene), null);
            Thread.Sleep(TimeDelayInMilliSeconds);
        }

        private void ComposeScene()
        {
            // Null when the reference binds to no user object, task or task group; the scene then
            // stays as it was.
            UserObject userObject = HACK_UiLogicDuplication.GetNavigationTarget(DataReference);
            if (userObject == null)
                return;

            // Navigation runs first. The slider step then reads properties from this resolved
            // object, not from the raw command parameter.
            UpdateNavigation(userObject);
            UpdateAnimationSlider(userObject);
        }

        private void UpdateNavigation(UserObject navigationTarget)
        {
            // The selection is replaced by a one-element array that holds only the target.
            NavigationObserver.Instance.OnSelectionChanged(new[] { navigationTarget });
        }

        /// <summary>
        /// Holds a value and a range that have already been converted to the slider's double-based
        /// quantities; both fields are readonly once constructed.
        /// </summary>
        private class AnimationData
        {
            public readonly Quantity<double> Value;
            public readonly Quantity<MinMax<double>> Range;
            public AnimationData(Quantity<double> value, Quantity<MinMax<double>> range)
            {
                Value = value;
                Range = range;
            }
        }
        
        static class HACK_UiLogicDuplication
        {
            public static UserObject GetNavigationTarget(DataReference dataReference)
            {
                if (dataReference.TryBind(out UserObject userObject))
                    return userObject;
            
                Task task = GetTask(dataReference);
                if (task == null)
                    return null;
            
                // The result is whatever TryBind writes for the task's anchor; its success flag is
                // not checked before returning.
                task.GetAnchorObject().TryBind(out userObject);
                return userObject;
            }
            
            
            static Task GetTask(DataReference dataReference)
            {
                if (dataReference.TryBind(out Task task))
                    return task;
            
                if (!dataReference.TryBind(out TaskGroup taskGroup))
                    return null;
            
                // A task group with no tasks yields null through FirstOrDefault, and
                // GetNavigationTarget then returns null.
                return taskGroup.GetTasks().FirstOrDefault();
            }


            public static AnimationData GetAnimationSliderData(DataReference dataReference)
            {
                IEnumerable<PropertyRecord> propertyRecords = PropertyPanelModel.Instance.GetRecords(dataReference);
                // SingleOrDefault returns null when no record qualifies and throws
                // InvalidOperationException when two or more qualify.
                PropertyRecord animationRecord = propertyRecords.SingleOrDefault(HasAnimationControl);
                if (animationRecord == null)
                    return null;

                // The comparison matches exact runtime types only, so a subclass of either spec
                // type falls through to the final null.
                System.Type propertyType = animationRecord.PropertySpec.GetType();
                if (propertyType == typeof(ExpressionSpec<Quantity>))
                {
                    return GetQuantityPropertyData(animationRecord);
                }
                if (propertyType == typeof(IntegerSpec<int>))
                {
                    return GetIntegerPropertyData(animationRecord);
                }

                return null;
            }

            static bool HasAnimationControl(PropertyRecord record)
            {
                // Only the first GUI information attribute is examined; later ones are ignored.
                ExtensionGuiInformationAttribute extensionGuiInformationAttribute = record.PropertySpec.GetExtensionAttributes<ExtensionGuiInformationAttribute>().FirstOrDefault();
                // The control name must match exactly and is case-sensitive.
                return extensionGuiInformationAttribute != null && extensionGuiInformationAttribute.GraphicsControl == "AnimationSliderControl";
            }

            static AnimationData GetQuantityPropertyData(PropertyRecord propertyRecord)
            {
                Expression<Quantity> value = (Expression<Quantity>)propertyRecord.PropertyValue;
                // An expression without a value produces no slider data.
                if (!value.HasValue)
                    return null;
                ExpressionSpec<Quantity> propertySpec = (ExpressionSpec<Quantity>)propertyRecord.PropertySpec;
                QuantitySpec elementSpec = (QuantitySpec)propertySpec.ElementSpec;
                string quantityName = elementSpec.GetQuantityName();
                Quantity initialValueQuantity = value.Value;
                Quantity minQuantity = (Quantity)elementSpec.Min;
                // Max is converted into Min's unit so both ends of the range share one unit. For
                // example, a Min of 0 mm and a Max of 1 m become a range of 0 mm to 1000 mm.
                Quantity maxQuantityConvertedUnit = ((Quantity)elementSpec.Max).ConvertUnit(minQuantity.Unit);

                AnimationQuantityToQuantityDouble converter = new AnimationQuantityToQuantityDouble(quantityName);
                // The casts throw InvalidCastException if the converter returns anything other
                // than the expected quantity types.
                Quantity<double> valueAsMM = (Quantity<double>)converter.ToQuantity(new Quantity(initialValueQuantity.Value, initialValueQuantity.Unit));
                Quantity<MinMax<double>> rangeAsMM = (Quantity<MinMax<double>>)converter.ToQuantityMinMax(new System.Tuple<object, object>(minQuantity, maxQuantityConvertedUnit));
                return new AnimationData(valueAsMM, rangeAsMM);
            }

            static AnimationData GetIntegerPropertyData(PropertyRecord propertyRecord)
            {
                // Unboxing to int? gives null for a null property value, and that case returns no
                // data.
                int? value = (int?)propertyRecord.PropertyValue;
                if (!value.HasValue)
                    return null;

                IntegerSpec<int> propertySpec = (IntegerSpec<int>)propertyRecord.PropertySpec;
                int? minQuantity = (int?)propertySpec.Min;
                int? maxQuantity = (int?)propertySpec.Max;

                // A spec missing either bound is skipped, because the slider range needs both
                // ends.
                if (!minQuantity.HasValue || !maxQuantity.HasValue)
                    return null;

                AnimationIntToQuantityConverter converter = new AnimationIntToQuantityConverter();
                
                var valueAsMM = (Quantity<double>)converter.ToQuantity(value);
                var rangeAsMM = (Quantity<MinMax<double>>)converter.ToQuantityMinMax(new System.Tuple<object, object>(minQuantity, maxQuantity));
                return new AnimationData(valueAsMM, rangeAsMM);
            }
        }


        private void UpdateAnimationSlider(UserObject navigationTarget)
        {
            // A null result means there is no animation property, no value, or no complete range;
            // the synchronizer is then not touched.
            AnimationData animationData = HACK_UiLogicDuplication.GetAnimationSliderData(navigationTarget.GetDataReference());
            if (animationData == null)
                return;

            IAnimation animationSynchronizer = GetAnimationSynchronizer();
            animationSynchronizer.AnimationRange = animationData.Range;
            animationSynchronizer.CurrentAnimationValue = animationData.Value;
            
        }



        /// <summary>
        /// Looks the synchronizer up on every call, through the presentation repository's Vis API
        /// and the animation key defined on Bootstrap.
        /// </summary>
        private static IAnimation GetAnimationSynchronizer()
        {
            var presentationRepository = PresentationRepository.Instance;
            IApi api = presentationRepository.Vis;
            ISynchronizerFactory factory = api.GetSynchronizerFactory();
            return factory.GetSynchronizer<IAnimation>(Bootstrap.AnimationSynchronizerKey);
        }
    }
}
