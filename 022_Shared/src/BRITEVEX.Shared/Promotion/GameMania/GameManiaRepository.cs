/*
 * Holds the game manias currently known, one array per machine id, and applies batches of removals
 * and additions to them. UpdateGameManias removes first, or clears everything on a reset, then
 * adds. It raises GameManiaUpdated once, and only if either step changed something. Each mutating
 * helper takes the lock for its own step only.
 */
using System;
using System.Collections.Generic;

using DynamicConfig;
using Evtero;
using Evtero.Ext;
using XLog;

namespace BRITEVEX.Shared.Promotion.GameMania
{
    public class GameManiaRepository
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GameManiaRepository");

        public static readonly GameManiaModel[] EmptyGameManiaList = new GameManiaModel[0];

        private readonly object _lockObject = new object();

        public Dictionary<int, GameManiaModel[]> GameManias { get; }
        /// <summary>
        /// Starts with a no-op handler so it can be raised without a null check.
        /// </summary>
        public event Action<GameManiaRepository> GameManiaUpdated = _ => { };

        public GameManiaRepository()
        {
            GameManias = new Dictionary<int, GameManiaModel[]>();
        }

        public bool IsActive(int machineId)
        {
            return GameManias.ContainsKey(machineId);
        }

        public void UpdateGameManias(GameManiaModel[] gmToAdd, GameManiaModel[] gmToRemove, bool isNeedToRemoveAll = false)
        {
            Log.Info($"UpdateGameManias(GameManiaModel[] gmToAdd = {gmToAdd.Length}, GameManiaModel[] gmToRemove = {gmToRemove.Length}, bool isNeedToRemoveAll = {isNeedToRemoveAll})");

            bool succeed;
            if (isNeedToRemoveAll)
            {
                // Counts as a change only if there was something to clear, so resetting an empty
                // repository with nothing to add raises no event.
                succeed = GameManias.Count > 0;
                RemoveAllGameManias();
            }
            else
            {
                succeed = RemoveGameManias(gmToRemove);
            }

            // AddGameManias is called before the || so it runs even when the removal already
            // succeeded.
            succeed = AddGameManias(gmToAdd) || succeed;
            
            if (succeed)
            {
                Log.Info("Game Mania games updated");
                GameManiaUpdated(this);
            }
        }

        private bool AddGameManias(GameManiaModel[] gmToAdd)
        {
            var result = false;
            lock (_lockObject)
            {
                foreach (var gm in gmToAdd)
                {
                    // Entries already past their expiration are not added.
                    if (gm.Expiration >= DateTime.UtcNow)
                    {
                        // The call comes before the || so every model is still added after result
                        // turns true.
                        result = gm.AddToDictionary(GameManias) || result;
                    }
                }
            }

            return result;
        }

        private bool RemoveGameManias(GameManiaModel[] gmToRemove)
        {
            var result = false;
            lock (_lockObject)
            {
                foreach (var gm in gmToRemove)
                {
                    result = gm.RemoveFromDictionary(GameManias) || result;
                }
            }

            return result;
        }

        private void RemoveAllGameManias()
        {
            lock (_lockObject)
            {
                GameManias.Clear();
            }
        }

    }
}
