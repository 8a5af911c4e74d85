/*
 * Attribute that stores one Type and may appear several times on a property or field; only the
 * constructor sets the type.
 */
using System;

namespace Evtero.Scene
{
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
