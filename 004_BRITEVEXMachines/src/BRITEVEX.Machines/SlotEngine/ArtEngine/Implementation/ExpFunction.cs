using System;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    /// <summary>MathParser's "exp".</summary>
    public class ExpFunction : ParserFunction
    {
        protected internal override double Evaluate(double[] args)
        {
            CheckArgs("exp", args, 1);
            return Math.Exp(args[0]);
        }
    }
}
