/*
 * Flags enum that declares only None, the zero value.
 */
using System;

namespace Evtero.Components
{
    [Flags]
    public enum RegistrationOptions
    {
        None = 0
    }
}
