/*
 * Immutable event parameter carrying a single character id.
 */
namespace BRITEVEX.Profile.API.Events.Params
{
    public class CharacterParam
    {
        public CharacterParam(string characterId)
        {
            CharacterId = characterId;
        }

        public string CharacterId { get; }
    }
}
