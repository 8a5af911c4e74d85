/*
 * Holds a mini-game's guid, type string and skin number, all fixed at construction.
 */
namespace BRITEVEX.EventBusExtensions.Events.Minigame
{
    public class MiniGameEventData
    {
        public readonly string Guid;
        public readonly string Type;
        public readonly int SkinId;

        /// <summary>
        /// The parameter order (guid, skinId, type) differs from the field order, and the two
        /// strings come first and last.
        /// </summary>
        public MiniGameEventData(string guid, int skinId, string type)
        {
            Guid = guid;
            SkinId = skinId;
            Type = type;
        }
    }
}
