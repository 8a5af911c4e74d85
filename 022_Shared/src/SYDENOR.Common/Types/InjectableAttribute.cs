/*
 * Marker attribute that carries no data and may only be placed on parameters.
 */
using System;

namespace SYDENOR.Common.Types
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InjectableAttribute : Attribute
    {
    }
}
