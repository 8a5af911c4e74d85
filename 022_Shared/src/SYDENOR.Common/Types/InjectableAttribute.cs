using System;

namespace SYDENOR.Common.Types
{
    // Marks a parameter whose value the caller takes from the container rather than passing it by hand.
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InjectableAttribute : Attribute
    {
    }
}
