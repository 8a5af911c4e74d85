/*
 * Math-parser function abs(x): requires one argument and returns its absolute value.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class AbsFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("abs", args, 1);
            return Math.Abs(args[0]);
        }
    }
}
