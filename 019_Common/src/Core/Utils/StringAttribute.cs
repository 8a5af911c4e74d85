using System;

namespace Core.Utils
{
    // The string a member stands for outside the code (a config or server key), as
    // [String(SharedConsts.App.AppKeys.Facebook)] on an enum member; read back with GetCustomAttribute.
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class StringAttribute : Attribute
    {
        public StringAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }
}
