/*
 * Registry of named functions for MathParser, plus the base type each function implements. Lookups
 * ignore case, AddFunction may add or replace entries at run time, and both access paths lock the
 * shared dictionary.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public abstract class ParserFunction
    {
        /// <summary>
        /// Six built-ins are registered up front; names compare ignoring case, so "PI" and "pi"
        /// match.
        /// </summary>
        private static readonly Dictionary<string, ParserFunction> Functions = new Dictionary<string, ParserFunction>(StringComparer.OrdinalIgnoreCase)
        {
            { "pi", new PiFunction() },
            { "exp", new ExpFunction() },
            { "pow", new PowFunction() },
            { "sin", new SinFunction() },
            { "abs", new AbsFunction() },
            { "sqrt", new SqrtFunction() },
        };

        public static void AddFunction(string name, ParserFunction function)
        {
            // Replaces any existing function of the same name.
            lock (Functions)
                Functions[name] = function;
        }

        internal static bool TryGetFunction(string name, out ParserFunction function)
        {
            lock (Functions)
                return Functions.TryGetValue(name, out function);
        }

        protected internal abstract double Evaluate(double[] args);

        /// <summary>
        /// Demands an exact argument count, so abs(1, 2) throws.
        /// </summary>
        protected static void CheckArgs(string name, double[] args, int count)
        {
            if (args.Length != count)
                throw new ArtEngineException("MathParser: " + name + " takes " + count + " argument(s), got " + args.Length);
        }
    }
}
