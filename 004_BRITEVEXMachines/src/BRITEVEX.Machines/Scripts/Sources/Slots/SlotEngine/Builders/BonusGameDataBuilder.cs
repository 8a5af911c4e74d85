/*
 * Art builder that reports whether the bonus game storage holds any bonus games and ignores the
 * spin responses.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    public class BonusGameDataBuilder : IArtBuilder
    {
        private readonly IBonusGameStorage _bonusGameStorage;

        public BonusGameDataBuilder(IBonusGameStorage bonusGameStorage)
        {
            _bonusGameStorage = bonusGameStorage;
        }

        /// <summary>
        /// The flag is read from storage on each Build call, so it reflects the storage at that
        /// moment rather than when the builder was made.
        /// </summary>
        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            return new Message(new Dictionary<string, object>
            {
                { "hasBonusGames", _bonusGameStorage.HasBonusGames}
            });
        }

        public void OnInitialize(StartGameResponseEx startGameResponse) { }
    }
}
