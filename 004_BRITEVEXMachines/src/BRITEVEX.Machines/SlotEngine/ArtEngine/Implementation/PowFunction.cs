/*
 * Evaluates pow by calling CheckArgs with a count of two, then raising the first argument to the
 * second with Math.Pow.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class PowFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("pow", args, 2);
            return Math.Pow(args[0], args[1]);
        }
    }
}
