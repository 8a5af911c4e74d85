/*
 * Sends each slot request for a game id to the first inner factory that reports support for it,
 * and remembers that match per id so later calls skip the scan. GetSlotData and IsSupported share
 * the cache, so either one can fill it for the other. Dispose clears the cache and disposes every
 * inner factory.
 */
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Machines.Bind;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Composition
{
  public class CompositeSlotFactory : ISlotFactory
  {
    private readonly ISlotFactory[] _slotFactories;
    private readonly Dictionary<int, ISlotFactory> _cache;

    public CompositeSlotFactory(IEnumerable<ISlotFactory> slotFactories)
    {
      // The sequence is copied once, so the scan order stays fixed and earlier factories win when
      // several support the same id.
      _slotFactories = slotFactories.ToArray();
      _cache = new Dictionary<int, ISlotFactory>();
    }

    public ISlotData GetSlotData(int gameId)
    {
      if (_cache.TryGetValue(gameId, out ISlotFactory factory))
        return factory.GetSlotData(gameId);

      foreach (var slotFactory in _slotFactories)
      {
        if (slotFactory.IsSupported(gameId))
        {
          _cache[gameId] = slotFactory;
          return slotFactory.GetSlotData(gameId);
        }
      }
      // Unsupported ids are never cached, so each later call scans all factories again before
      // throwing.
      throw new NotSupportedException($"Slot #{gameId} is not implemented");
    }

    public bool IsSupported(int gameId)
    {
      if (_cache.ContainsKey(gameId))
        return true;

      foreach (var slotFactory in _slotFactories)
      {
        if (slotFactory.IsSupported(gameId))
        {
          _cache[gameId] = slotFactory;
          return true;
        }
      }

      return false;
    }

    public void Dispose()
    {
      _cache.Clear();
      foreach (var slotFactory in _slotFactories)
      {
        slotFactory.Dispose();
      }
    }
  }
}
