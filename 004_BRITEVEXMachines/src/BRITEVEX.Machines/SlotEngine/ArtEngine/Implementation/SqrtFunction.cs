/*
 * Evaluates sqrt of one argument after calling CheckArgs with a count of one. Math.Sqrt gives NaN
 * for negative input.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class SqrtFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("sqrt", args, 1);
            return Math.Sqrt(args[0]);
        }
    }
}
