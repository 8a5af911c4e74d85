/*
 * Marks a struct with a required component type, and it may be applied more than once; because of
 * Conditional, usages are kept only when DEV_BUILD is defined.
 */
using System;
using System.Diagnostics;

namespace BRITEVEX.Machines.Development
{
    [Conditional("DEV_BUILD")]
    [AttributeUsage(AttributeTargets.Struct, AllowMultiple = true)]
    class RequireComponentAttribute : Attribute
    {
        readonly Type _type;

        public RequireComponentAttribute(Type type)
        {
            _type = type;
        }

        public Type Type
        {
            get { return _type; }
        }
    }
}
