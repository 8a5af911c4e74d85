/*
 * Describes a program to create by its ulong define bits and a System.Type.
 */
using System;

namespace Evtero.Graphics
{
    public struct ProgramDescription : IGraphicsResourceDescription
    {
        public ulong Defines;
        public Type Type;
    }
}
