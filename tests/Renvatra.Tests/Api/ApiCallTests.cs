using System;
using System.Reflection;

namespace Renvatra.Tests.Api
{
    // What the client's server calls read of the device (the gift tests' LobbyRawApi).
    public class ApiCallTests
    {
        // The device as LobbyRawApi reads it: only its application version.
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
}
