// A stand-in for the host application's visualization library (scene values, animation
// synchronizer), written from what the addin calls; it is not the real library and renders nothing.
using System.Collections.Generic;
using Ans.SceneGraph;
using Ans.SceneGraph.Properties;
using Ans.Vis.Core.Synchronize;

namespace Ans.SceneGraph
{
    public class Quantity<T>
    {
        public readonly T Value;
        public readonly string Unit;

        public Quantity(T value, string unit)
        {
            Value = value;
            Unit = unit;
        }
    }
}

namespace Ans.SceneGraph.Properties
{
    public class MinMax<T>
    {
        public readonly T Min;
        public readonly T Max;

        public MinMax(T min, T max)
        {
            Min = min;
            Max = max;
        }
    }
}

namespace Ans.Vis.Core
{
    public interface IAnimation
    {
        Quantity<MinMax<double>> AnimationRange { get; set; }
        Quantity<double> CurrentAnimationValue { get; set; }
    }

    /// <summary>
    /// Keeps the animation slider's range and value.
    /// </summary>
    public class Animation : IAnimation
    {
        public Quantity<MinMax<double>> AnimationRange { get; set; }
        public Quantity<double> CurrentAnimationValue { get; set; }
    }
}

namespace Ans.Vis.Core.Api
{
    public interface IApi
    {
        ISynchronizerFactory GetSynchronizerFactory();
    }

    public class Api : IApi
    {
        public readonly SynchronizerFactory SynchronizerFactory = new SynchronizerFactory();

        public ISynchronizerFactory GetSynchronizerFactory() => SynchronizerFactory;
    }
}

namespace Ans.Vis.Core.Synchronize
{
    public interface ISynchronizerFactory
    {
        T GetSynchronizer<T>(string key);
    }

    /// <summary>
    /// Hands out the synchronizers that the host registered, by key.
    /// </summary>
    public class SynchronizerFactory : ISynchronizerFactory
    {
        readonly Dictionary<string, object> synchronizers = new Dictionary<string, object>();

        public void Register(string key, object synchronizer)
        {
            synchronizers[key] = synchronizer;
        }

        public T GetSynchronizer<T>(string key) => (T)synchronizers[key];
    }
}
