/*
 * Math-parser function exp(x): requires one argument and returns e raised to it.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class ExpFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("exp", args, 1);
            return Math.Exp(args[0]);
        }
    }
}
