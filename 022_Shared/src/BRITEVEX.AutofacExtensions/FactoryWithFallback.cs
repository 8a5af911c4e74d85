/*
 * Resolves a service and falls back to a fixed default when resolution fails.
 */
using System;
using Autofac;
using Autofac.Core;

namespace BRITEVEX.AutofacExtensions
{
    [Obsolete("Try avoid this logic, handling exception was simplified after update Autofac library to 4.9.2")]
    public class FactoryWithFallback<T>
    {
        private readonly T _defaultValue;
        private readonly IComponentContext _context;

        public FactoryWithFallback(T defaultValue, IComponentContext context)
        {
            _defaultValue = defaultValue;
            _context = context;
        }
        
        /// <summary>
        /// Only DependencyResolutionException yields the default; any other exception reaches the
        /// caller.
        /// </summary>
        public T Get()
        {
            try
            {
                return _context.Resolve<T>();
            }
            catch (DependencyResolutionException)
            {
                return _defaultValue;
            }
        }
    }
}
