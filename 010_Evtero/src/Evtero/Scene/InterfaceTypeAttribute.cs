using System;

namespace Evtero.Scene
{
    /// <summary>
    /// Marks a model member as the value of an effect-parameter interface (e.g. IBrightness); read by ModelExtension.GetInterfaceTypes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class InterfaceTypeAttribute : Attribute
    {
        public InterfaceTypeAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; private set; }
    }
}
