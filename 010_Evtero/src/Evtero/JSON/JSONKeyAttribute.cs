/*
 * Marks a member that receives the enclosing dictionary key instead of a JSON value.
 */
using System;

namespace Evtero.JSON
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JSONKeyAttribute : Attribute
    {
    }
}
