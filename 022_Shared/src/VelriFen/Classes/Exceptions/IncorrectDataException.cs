/*
 * Plain Exception subclass that carries only a message, with no inner exception.
 */
using System;

namespace SYDENOR.Common.Exceptions
{
    public class IncorrectDataException : Exception
    {
        public IncorrectDataException(string message)
            : base(message)
        {
        }
    }
}
