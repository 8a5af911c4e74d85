/*
 * Keeps named line-config builders, each paired with a predicate over a LineConfigContext, and
 * returns the LineConfigInfo built by the first builder whose predicate accepts a given context.
 * Builders are registered, replaced or removed by id, and lookups walk the dictionary in its
 * enumeration order, which Dictionary does not document, so registered predicates should not
 * overlap for the same context. An empty container or a context that no predicate accepts ends in
 * an ArgumentException rather than a default config.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder
{
    public class LineConfigBuilderContainer
    {
        public LineConfigInfo GetLineConfigInfoBuilder(LineConfigContext context)
        {
            // Lookup needs at least one builder; an empty container fails here before any
            // predicate is evaluated.
            if (_containerBuilders.Count == 0)
            {
                throw new ArgumentException("List builder is empty. You must add one builder");
            }

            ILineInfoBuilder lineInfoBuilder = null;
            foreach (var containerBuilder in _containerBuilders)
            {
                // Key is the predicate and Value the builder; the loop stops at the first
                // predicate that returns true.
                if (containerBuilder.Value.Key(context))
                {
                    lineInfoBuilder = containerBuilder.Value.Value;
                    break;
                }
            }

            // No predicate matched, so there is no fallback config and the caller gets an
            // exception.
            if (lineInfoBuilder == null)
            {
                throw  new ArgumentException("Builder for this context is not found");
            }

            return lineInfoBuilder.Build();
        }

        public void AddBuilder(string id, Predicate<LineConfigContext> pred, ILineInfoBuilder builder)
        {
            if (string.IsNullOrWhiteSpace(id) && pred == null && builder == null)
            {
                throw new ArgumentNullException("Parameters can't be 'NULL'");
            }

            // Dictionary.Add throws ArgumentException when the id is already registered, so use
            // ReplaceBuilderById to swap an existing entry.
            _containerBuilders.Add(id, new KeyValuePair<Predicate<LineConfigContext>, ILineInfoBuilder>(pred, builder));
        }

        public void RemoveBuilderById(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentNullException("Parameters can't be 'NULL'");
            }

            // Removing an id that is not registered does nothing.
            _containerBuilders.Remove(id);
        }

        public void ClearListBuilder()
        {
            _containerBuilders.Clear();
        }

        public void ReplaceBuilderById(string id, Predicate<LineConfigContext> pred, ILineInfoBuilder builder)
        {
            if (string.IsNullOrWhiteSpace(id) && pred == null && builder == null)
            {
                throw new ArgumentNullException("Parameters can't be 'NULL'");
            }
            // The indexer inserts the entry when the id is new and overwrites it when the id
            // exists, so this also works as an upsert.
            _containerBuilders[id] = new KeyValuePair<Predicate<LineConfigContext>, ILineInfoBuilder>(pred, builder);
        }

        /// <summary>
        /// Maps a builder id to its pair of predicate (Key) and builder (Value).
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<Predicate<LineConfigContext>, ILineInfoBuilder>> _containerBuilders = new Dictionary<string, KeyValuePair<Predicate<LineConfigContext>, ILineInfoBuilder>>();
    }
}
