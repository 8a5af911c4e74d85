/*
 * Immutable link between a user id and a character id; Empty uses empty strings for both.
 */
namespace BRITEVEX.Profile.API.Model
{
    public class CharacterModel
    {
        public readonly string UserId;
        public readonly string CharacterId;
        public static readonly CharacterModel Empty = new CharacterModel(string.Empty, string.Empty);

        public CharacterModel(string userId, string characterId)
        {
            UserId = userId;
            CharacterId = characterId;
        }
    }
}
