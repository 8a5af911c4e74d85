/*
 * Maps numeric mini-game ids to concrete mini-game classes and creates instances of them through
 * an Autofac lifetime scope. The id table is fixed when the factory is built, and every public
 * method reads it. Callers can check an id with IsMinigameExists, look up its class with
 * GetMinigameType, or resolve a live instance with GetMinigame. An id that is not in the table is
 * reported with NotImplementedException rather than a null result. The initializer asks for the
 * type first to pick an engine path. For old-engine games it then asks for a resolved instance.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BRITEVEX.Machines.MiniGames.MiniGame10;
using BRITEVEX.Machines.MiniGames.MiniGame12;
using BRITEVEX.Machines.MiniGames.MiniGame14NewEngine;
using BRITEVEX.Machines.MiniGames.MiniGame15;
using BRITEVEX.Machines.MiniGames.MiniGame17;
using BRITEVEX.Machines.MiniGames.MiniGame19;
using BRITEVEX.Machines.MiniGames.MiniGame21;
using BRITEVEX.Machines.MiniGames.MiniGame25;
using BRITEVEX.Machines.MiniGames.MiniGame26;
using BRITEVEX.Machines.MiniGames.MiniGame29;
using BRITEVEX.Machines.MiniGames.MiniGame30;
using BRITEVEX.Machines.MiniGames.MiniGame32;
using BRITEVEX.Machines.MiniGames.MiniGame33;
using BRITEVEX.Machines.MiniGames.MiniGame34;
using BRITEVEX.Machines.MiniGames.MiniGame36;
using BRITEVEX.Machines.MiniGames.MiniGame37;
using BRITEVEX.Machines.MiniGames.MiniGame40;
using BRITEVEX.Machines.MiniGames.MiniGame42;
using BRITEVEX.Machines.MiniGames.MiniGame45;
using BRITEVEX.Machines.MiniGames.MiniGame255;
using BRITEVEX.Machines.MiniGames.MiniGame262;
using BRITEVEX.Machines.MiniGames.MiniGame264;
using BRITEVEX.Machines.MiniGames.MiniGame265;
using BRITEVEX.Machines.MiniGames.MiniGame268;
using BRITEVEX.Machines.MiniGames.MiniGame269;
using BRITEVEX.Machines.MiniGames.MiniGame274;
using BRITEVEX.Machines.MiniGames.MiniGame275;
using BRITEVEX.Machines.MiniGames.MiniGame284;
using BRITEVEX.Machines.MiniGames.MiniGame295;
using BRITEVEX.Machines.MiniGames.MiniGame299;
using BRITEVEX.Machines.MiniGames.MiniGame314;
using BRITEVEX.Machines.MiniGames.MiniGame317;
using BRITEVEX.Machines.MiniGames.MiniGame321;
using BRITEVEX.Machines.MiniGames.MiniGame324;
using BRITEVEX.Machines.MiniGames.MiniGame326;
using BRITEVEX.Machines.MiniGames.MiniGame327;
using BRITEVEX.Machines.MiniGames.MiniGame328;
using BRITEVEX.Machines.MiniGames.MiniGame330;
using BRITEVEX.Machines.MiniGames.MiniGame332;
using BRITEVEX.Machines.MiniGames.MiniGame334;
using BRITEVEX.Machines.MiniGames.MiniGame336;
using BRITEVEX.Machines.MiniGames.MiniGame337;
using BRITEVEX.Machines.MiniGames.MiniGame338;
using BRITEVEX.Machines.MiniGames.MiniGame341;

namespace BRITEVEX.Machines.MiniGames.Infra
{
    /// <summary>
    /// Id-to-class registry with no other state, so one instance can serve any number of lookups.
    /// </summary>
    public class MiniGameFactory
    {
        /// <summary>
        /// Scope that every instance comes from. Each class in the table must be registered in it,
        /// or resolving fails.
        /// </summary>
        private readonly ILifetimeScope _lifetimeScope;

        /// <summary>
        /// Keys are game ids and are not contiguous: ids such as 4, 5, 6, 9 and 13 have no entry
        /// and are rejected. Most values are the shared-namespace MiniGameNN classes. The rest are
        /// the class named MiniGame inside a per-game namespace (for example id 12 maps to the
        /// MiniGame12 namespace's MiniGame), plus two named bonus games for ids 10 and 30.
        /// </summary>
        private readonly Dictionary<int, Type> _miniGames = new Dictionary<int, Type>
        {
            {1, typeof (MiniGame1)},
            {2, typeof (MiniGame2)},
            {3, typeof (MiniGame3)},
            {7, typeof (MiniGame7)},
            {8, typeof (MiniGame8)},
            {10, typeof (NautilusBonusGame)},
            {11, typeof (MiniGame11)},
            {12, typeof (MiniGame12.MiniGame)},
            {14, typeof (MiniGame14NewEngine.MiniGame)}, 
            {15, typeof (MiniGame15.MiniGame)},
            {17, typeof (MiniGame17.MiniGame)},
            {18, typeof (MiniGame18)},
            {19, typeof (MiniGame19.MiniGame)},
            {20, typeof (MiniGame20)},
            {21, typeof (MiniGame21.MiniGame)},
            {22, typeof (MiniGame22)},
            {23, typeof (MiniGame23)}, 
            {25, typeof (MiniGame25.MiniGame)},
            {26, typeof (MiniGame26.MiniGame)},
            {27, typeof (MiniGame27)}, 
            {28, typeof (MiniGame28)},
            {29, typeof (MiniGame29.MiniGame)},
            {30, typeof (MagicCarpetBonusGame)},
            {31, typeof (MiniGame31)},
            {32, typeof (MiniGame32.MiniGame)},
            {33, typeof (MiniGame33.MiniGame)},
            {34, typeof (MiniGame34.MiniGame)},
            {35, typeof (MiniGame35)},
            {36, typeof (MiniGame36.MiniGame)},
            {37, typeof (MiniGame37.MiniGame)},
            {39, typeof (MiniGame39)},
            {40, typeof (MiniGame40.MiniGame)},
            {41, typeof (MiniGame41)},
            {42, typeof (MiniGame42.MiniGame)},
            {43, typeof (MiniGame43)},
            {44, typeof (MiniGame44)},
            {45, typeof (MiniGame45.MiniGame)},
            {46, typeof (MiniGame46)},
            {47, typeof (MiniGame47)},
            {48, typeof (MiniGame48)},
            {49, typeof (MiniGame49)},
            {50, typeof (MiniGame50)},
            {254, typeof (MiniGame254)},
            {255, typeof (MiniGame255.MiniGame)},
            {256, typeof (MiniGame256)},
            {261, typeof (MiniGame261)},
            {262, typeof (MiniGame262.MiniGame)},
            {263, typeof (MiniGame263)},
            {264, typeof (MiniGame264.MiniGame)},
            {265, typeof (MiniGame265.MiniGame)},
            {268, typeof (MiniGame268.MiniGame)},
            {269, typeof (MiniGame269.MiniGame)},
            {270, typeof (MiniGame270)},
            {274, typeof (MiniGame274.MiniGame)},
            {275, typeof (MiniGame275.MiniGame)},
            {276, typeof (MiniGame276)},
            {277, typeof (MiniGame277)},
            {278, typeof (MiniGame278)},
            {279, typeof (MiniGame279)},
            {283, typeof (MiniGame283)},
            {284, typeof (MiniGame284.MiniGame)},
            {289, typeof (MiniGame289)},
            {290, typeof (MiniGame290)},
            {291, typeof (MiniGame291)},
            {293, typeof (MiniGame293)},
            {295, typeof (MiniGame295.MiniGame)},
            {296, typeof (MiniGame296)},
            {297, typeof (MiniGame297)},
            {298, typeof (MiniGame298)},
            {299, typeof (MiniGame299.MiniGame)},
            {300, typeof (MiniGame300)},
            {302, typeof (MiniGame302)},
            {303, typeof (MiniGame303)},
            {306, typeof (MiniGame306)},
            {307, typeof (MiniGame307)},
            {310, typeof (MiniGame310)},
            {314, typeof (MiniGame314.MiniGame)},
            {317, typeof (MiniGame317.MiniGame)},
            {321, typeof (MiniGame321.MiniGame)},
            {324, typeof (MiniGame324.MiniGame)},
            {326, typeof (MiniGame326.MiniGame)},
            {327, typeof (MiniGame327.MiniGame)},
            {328, typeof (MiniGame328.MiniGame)},
            {330, typeof (MiniGame330.MiniGame)},
            {332, typeof (MiniGame332.MiniGame)},
            {334, typeof (MiniGame334.MiniGame)},
            {336, typeof (MiniGame336.MiniGame)},
            {337, typeof (MiniGame337.MiniGame)},
            {338, typeof (MiniGame338.MiniGame)},
            {341, typeof (MiniGame341.MiniGame)},
        };

        /// <summary>
        /// The scope is stored as given and is only used later, in GetMinigame.
        /// </summary>
        public MiniGameFactory(ILifetimeScope lifetimeScope)
        {
            _lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// Looks up the class for the id, resolves it from the scope, and casts the result to T.
        /// For example, GetMinigame&lt;IMiniGameEngine&gt;(12) resolves the MiniGame12 namespace's
        /// MiniGame. If the resolved object does not implement T, the cast throws
        /// InvalidCastException.
        /// </summary>
        public T GetMinigame<T>(int gameId)
        {
            Type result;

            if (!_miniGames.TryGetValue(gameId, out result))
            {
                // An unknown id, such as 4, ends here, and the message names the id.
                throw new NotImplementedException(string.Format("Minigame #{0} is not implemented yet", gameId));
            }

            // Autofac throws here if the class is in the table but not registered in the
            // container.
            return (T) _lifetimeScope.Resolve(result);
        }

        /// <summary>
        /// Checks only the table. A true result does not mean the class can be resolved from the
        /// container.
        /// </summary>
        public bool IsMinigameExists(int gameId)
        {
            return _miniGames.ContainsKey(gameId);
        }

        /// <summary>
        /// Same lookup and exception as GetMinigame, but it returns the class without creating
        /// anything. This lets callers inspect the class before choosing how to build it.
        /// </summary>
        public Type GetMinigameType(int gameId)
        {
            Type result;

            if (!_miniGames.TryGetValue(gameId, out result))
            {
                throw new NotImplementedException(string.Format("Minigame #{0} is not implemented yet", gameId));
            }

            return result;
        }

        /// <summary>
        /// Returns the dictionary's live value collection rather than a copied list.
        /// </summary>
        public IEnumerable<Type> GetSupportedTypes()
        {
            return _miniGames.Values;
        }
    }
}
