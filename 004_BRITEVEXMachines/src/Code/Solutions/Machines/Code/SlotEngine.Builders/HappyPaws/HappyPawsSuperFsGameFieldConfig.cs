/*
 * Holds a fixed table that maps free-spin mode ids 1 to 7 to their super free spins icon layouts.
 * Each entry is a HappyPawsSuperFsIconsDto with an id, a game field and a state, converted to a
 * JSON object. Modes 1 to 3 have two entries (ids 0 to 1, fields 1 to 2), and modes 4 to 7 have
 * four entries (ids 2 to 5, fields 1 to 4). From mode 4 to mode 7, one more field turns "wild" at
 * each step, until all four are wild. The table is built once and then read by the free-spins
 * builder.
 */
using System.Collections.Generic;
using JsonParser.Contract;
using JsonParser.Implementation;

namespace BRITEVEX.Machines.SlotEngine.Builders.HappyPaws
{
    public static class HappyPawsSuperFsGameFieldConfig
    {
        /// <summary>
        /// Keyed by free-spin mode id. Within a mode, each entry's gameFieldId is unique, and
        /// entries are listed in field order.
        /// </summary>
        public static readonly Dictionary<int, IJsonObject[]> SuperFsConfig = new Dictionary<int, IJsonObject[]>()
        {
            { 1,
                new[]
                {
                    CreateInfo(0, 1, "wild"),
                    CreateInfo(1, 2, "bunny")
                }
            },
            { 2,
                new[]
                {
                    CreateInfo(0, 1, "wild"),
                    CreateInfo(1, 2, "cat")
                }
            },
            { 3,
                new[]
                {
                    CreateInfo(0, 1, "wild"),
                    CreateInfo(1, 2, "dog")
                }
            },
            { 4,
                new[]
                {
                    CreateInfo(2, 1, "wild"),
                    CreateInfo(3, 2, "dog"),
                    CreateInfo(4, 3, "cat"),
                    CreateInfo(5, 4, "bunny")
                }
            },
            { 5,
                new[]
                {
                    CreateInfo(2, 1, "wild"),
                    CreateInfo(3, 2, "dog"),
                    CreateInfo(4, 3, "cat"),
                    CreateInfo(5, 4, "wild")
                }
            },
            { 6,
                new[]
                {
                    CreateInfo(2, 1, "wild"),
                    CreateInfo(3, 2, "dog"),
                    CreateInfo(4, 3, "wild"),
                    CreateInfo(5, 4, "wild")
                }
            },
            { 7,
                new[]
                {
                    CreateInfo(2, 1, "wild"),
                    CreateInfo(3, 2, "wild"),
                    CreateInfo(4, 3, "wild"),
                    CreateInfo(5, 4, "wild")
                }
            },
        };

        /// <summary>
        /// Converts the DTO to a JSON object once, while the table is being built.
        /// </summary>
        private static IJsonObject CreateInfo(int id, int gameFieldId, string state)
        {
            return JsonObject.FromObject(new HappyPawsSuperFsIconsDto(id, gameFieldId, state));
        }
    }

    /// <summary>
    /// Immutable after construction. Its three readonly fields hold exactly the values passed to
    /// CreateInfo.
    /// </summary>
    public class HappyPawsSuperFsIconsDto
    {
        public readonly int Id;
        public readonly int GameFieldId;
        public readonly string State;

        public HappyPawsSuperFsIconsDto(int id, int gameFieldId, string state)
        {
            Id = id;
            GameFieldId = gameFieldId;
            State = state;
        }
    }
}
