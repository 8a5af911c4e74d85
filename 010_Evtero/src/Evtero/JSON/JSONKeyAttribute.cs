using System;

namespace Evtero.JSON
{
    /// <summary>Marks the member that receives the key of a JSON object read from a map of objects.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JSONKeyAttribute : Attribute
    {
    }
}
