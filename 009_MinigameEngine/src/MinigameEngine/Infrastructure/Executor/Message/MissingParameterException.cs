/*
 * Raised when an expression names a message property that has no value. `ParamName` keeps the
 * missing name.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.Message
{
    public class MissingParameterException : Exception
    {
        private readonly string _parameterName;

        public MissingParameterException(string parameterName)
            : base(String.Format("Required parameter: {0}", parameterName))
        {
            _parameterName = parameterName;
        }

        /// <summary>
        /// Puts the caller's text before the parameter name in the message.
        /// </summary>
        public MissingParameterException(string parameterName, string message)
            : base(string.Format("{0}. Required parameter: {1}", message, parameterName))
        {
            _parameterName = parameterName;
        }

        public string ParamName
        {
            get { return _parameterName; }
        }
    }
}
