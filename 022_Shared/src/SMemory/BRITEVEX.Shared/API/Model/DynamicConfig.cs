/*
 * Holds a minimal data object that carries a single feature identifier.
 */
using System.Collections.Concurrent;
using System.Dynamic;
using JetBrains.Annotations;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Dto.TeamTournaments;
using BRITEVEX.Shared.API.Model.BurstSale;
using BRITEVEX.Shared.API.Model.DynamicConfig;
using BRITEVEX.Shared.API.Model.DynamicConfig.BattlePass;
using BRITEVEX.Shared.API.Model.DynamicConfig.PremiumPass;
using BRITEVEX.Shared.API.Model.Events.RadioFrenzy;
using BRITEVEX.Shared.API.Model.Events.SantaMemoMinigame;
using BRITEVEX.Shared.API.Model.Events.TriviaFiesta;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.API.Model.Promo;
using BRITEVEX.Shared.Common.Extensions;
using BRITEVEX.Shared.Common.Session;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Milestone;

namespace BRITEVEX.Shared.API.Model
{
    public class FeatureDto
    {
        /// <summary>
        /// This is a lowercase public field, so with Newtonsoft.Json's default naming it serializes
        /// under the key featureId.
        /// </summary>
        public int featureId;
    }
}
