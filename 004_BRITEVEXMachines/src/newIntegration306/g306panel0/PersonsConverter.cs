/*
 * Builds a PersonDto whose only set field is the panel path for the user's selection, so any
 * selection outside 0 to 2 lands on the last panel.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class PersonsConverter : ServerConverter<PersonDto>
    {
        #region Overrides of ServerConverter<PersonDto>

        public override PersonDto Convert(CommonResponse response)
        {
            var result = new PersonDto {
                PanelPath = PanelHelper.GetPanelPathByIndex(response.userSelection)
            };
            return result;
        }

        #endregion
    }
}
