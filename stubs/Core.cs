// A stand-in for the host application's core (addins, commands, data specs, data model,
// expressions and units), written from what the addin calls; it is not the real host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Addins
{
    /// <summary>
    /// What every addin is: the host calls Load once it has loaded it and Unload before it drops it.
    /// </summary>
    public abstract class AddinBase
    {
        public abstract void Load(AddinLoadContext context);

        public abstract void Unload(AddinUnloadContext context);
    }

    /// <summary>
    /// What the host hands an addin when it loads it.
    /// </summary>
    public class AddinLoadContext
    {
        public readonly CommandManager CommandManager = new CommandManager();
    }

    public class AddinUnloadContext
    {
    }
}

namespace Melmedex.Core.Commands
{
    public enum ExposureLevel
    {
        Test
    }

    /// <summary>
    /// Marks a command, which the host registers as "Namespace.Name".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CommandAttribute : Attribute
    {
        public readonly string Name;
        public ExposureLevel Exposure;
        public string Namespace;

        public CommandAttribute(string name)
        {
            Name = name;
        }
    }

    public interface IFullContext
    {
    }

    public interface ICommand
    {
        void Execute(IFullContext context);
    }

    /// <summary>
    /// Registers the addins' commands and runs them by name; it is also the context they run in.
    /// </summary>
    public class CommandManager : IFullContext
    {
        public readonly Dictionary<string, Type> Commands = new Dictionary<string, Type>();

        /// <summary>
        /// Registers each [Command] class of the calling assembly; not inlined, so that the caller
        /// is the addin's own method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterAllFromExecutingAssembly()
        {
            foreach (Type type in Assembly.GetCallingAssembly().GetTypes())
            {
                CommandAttribute command = type.GetCustomAttribute<CommandAttribute>();
                if (command != null && typeof(ICommand).IsAssignableFrom(type))
                    Commands[command.Namespace + "." + command.Name] = type;
            }
        }

        /// <summary>
        /// Runs a registered command: each [Parameter] field takes the value given, else its Default.
        /// </summary>
        public void Run(string name, IDictionary<string, object> values)
        {
            ICommand command = (ICommand)Activator.CreateInstance(Commands[name]);
            foreach (FieldInfo field in Commands[name].GetFields())
            {
                ParameterAttribute parameter = field.GetCustomAttribute<ParameterAttribute>();
                if (parameter == null)
                    continue;
                if (!values.TryGetValue(field.Name, out object value))
                    value = parameter.Default;
                // Numbers and flags are taken in the field's own type, e.g. 35 as a double.
                if (value is IConvertible)
                    value = Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture);
                if (value != null)
                    field.SetValue(command, value);
            }
            command.Execute(this);
        }
    }
}

namespace Melmedex.Core.DataSpecs
{
    /// <summary>
    /// Marks a command field that the host sets before it runs the command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ParameterAttribute : Attribute
    {
        public object Default;
    }

    /// <summary>
    /// The common base of property specs; the GUI's extensions hang on it as attributes.
    /// </summary>
    public class DataSpec
    {
        public Attribute[] ExtensionAttributes = new Attribute[0];

        public IEnumerable<T> GetExtensionAttributes<T>() => ExtensionAttributes.OfType<T>();
    }

    /// <summary>
    /// A physical quantity with its bounds, each a Quantity.
    /// </summary>
    public class QuantitySpec : DataSpec
    {
        public string QuantityName;
        public object Min;
        public object Max;

        public string GetQuantityName() => QuantityName;
    }

    /// <summary>
    /// A whole number with its bounds, each an int or null.
    /// </summary>
    public class IntegerSpec<T> : DataSpec
    {
        public object Min;
        public object Max;
    }

    /// <summary>
    /// A property that holds an expression of its element.
    /// </summary>
    public class ExpressionSpec<T> : DataSpec
    {
        public DataSpec ElementSpec;
    }
}

namespace Melmedex.Core.DataModel
{
    /// <summary>
    /// A reference to a study object; it may refer to nothing.
    /// </summary>
    public class DataReference
    {
        readonly object target;

        public DataReference(object target)
        {
            this.target = target;
        }

        public bool TryBind<T>(out T value)
        {
            value = target is T bound ? bound : default;
            return target is T;
        }
    }
}

namespace Melmedex.Core.DataModel.DataObjects
{
    /// <summary>
    /// The base of the study's objects, each known by its name.
    /// </summary>
    public class DataObject
    {
        public string Name;
    }
}

namespace Melmedex.Core.Expressions
{
    /// <summary>
    /// A property's value, which may be unset.
    /// </summary>
    public class Expression<T>
    {
        public T Value;

        public bool HasValue => Value != null;
    }
}

namespace Melmedex.Core.Units
{
    /// <summary>
    /// A value in a unit; it converts between the time units that the study uses.
    /// </summary>
    public class Quantity
    {
        static readonly Dictionary<string, double> Milliseconds = new Dictionary<string, double> { { "s", 1000 }, { "ms", 1 } };

        public readonly double Value;
        public readonly string Unit;

        public Quantity(double value, string unit)
        {
            Value = value;
            Unit = unit;
        }

        public Quantity ConvertUnit(string unit) => new Quantity(Value * Milliseconds[Unit] / Milliseconds[unit], unit);
    }
}
