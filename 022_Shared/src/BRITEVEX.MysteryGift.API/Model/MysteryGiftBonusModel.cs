/*
 * Wraps one token string as a read-only model, assigned once at construction.
 */
using Core.Framework.Model;

namespace BRITEVEX.MysteryGift.API.Model
{
    public class MysteryGiftBonusModel
    {
        public readonly string Token;

        public MysteryGiftBonusModel(string token)
        {
            Token = token;
        }
    }
}
