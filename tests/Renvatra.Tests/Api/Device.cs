using System;
using System.Reflection;

namespace Renvatra.Tests.Api
{
    // The device as the gift tests' LobbyRawApi reads it: only its application version.
    public class Device : DispatchProxy
    {
        public string Version;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            if (targetMethod.Name == "get_ApplicationVersion")
                return Version;
            return targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
