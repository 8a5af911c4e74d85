/*
 * Evaluates sin of one argument, in radians as Math.Sin takes it, after calling CheckArgs with a
 * count of one.
 */
using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class SinFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("sin", args, 1);
            return Math.Sin(args[0]);
        }
    }
}
