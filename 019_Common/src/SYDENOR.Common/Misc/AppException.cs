using System;

namespace SYDENOR.Common.Misc
{
    /// <summary>The application error under the name older code uses (SYDENOR.Common.Misc); it is <see cref="Core.AppException"/>.</summary>
    public class AppException : Core.AppException
    {
        public AppException(string message) : base(message)
        {
        }

        public AppException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
