// Stand-in for Unity's UnityEngine.Scripting.PreserveAttribute: tells Unity's linker to keep a member that
// is reached only by reflection (here: constructors Autofac calls). .NET's trimmer isn't run, so it only marks.
using System;

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
                    AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
                    AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate, Inherited = false)]
    public class PreserveAttribute : Attribute
    {
    }
}
