/*
 * A collect response holding the bonus id, the bonus value and the resulting balance.
 */
namespace BRITEVEX.Bonuses.API.Models.DrinksOnUs {

    public class DrinksOnUsCollectResponse {

        public long bonusId;

        public double bonusValue;

        public double balance;

    }

}
