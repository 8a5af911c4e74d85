/*
 * Math-parser function pi: accepts no arguments and returns Math.PI.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class PiFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("pi", args, 0);
            return Math.PI;
        }
    }
}
