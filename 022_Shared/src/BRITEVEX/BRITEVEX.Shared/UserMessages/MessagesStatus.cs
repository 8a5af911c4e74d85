/*
 * Bit flags: Updating 1 and NeedToPostUpdate 2 can be set together (3), and Default 0 means
 * neither is set.
 */
using System;

namespace BRITEVEX.Shared.UserMessages
{
    [Flags]
    public enum MessagesStatus
    {
        Default = 0,
        Updating = 1 << 0,
        NeedToPostUpdate = 1 << 1
    }    
}
