/*
 * Holds a readiness flag, IsReady, that any holder can set and read.
 */
using BRITEVEX.AnimationBuilder.Contracts;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public class ExecutionToken : IExecutionToken
    {
        public bool IsReady { get; set; }
    }
}
