namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    using BRITEVEX.Machines.MiniGames.Infra;

    using BRITEVEX.Shared.API.Model.GameNRE;

    /// <summary>
    /// The mini game 334 converter.
    /// </summary>
    public class MiniGame334Converter : ServerConverter<MiniGame334Dto>
    {
        /// <summary>
        /// Convert data from GDK (CommonResponse) format to SDK (ItemBase) format. Part of ICommonResponseConverter.
        /// </summary>
        /// <param name="response">
        /// Server response object
        /// </param>
        /// <returns>
        /// The <see cref="MiniGame334Dto"/>.
        /// </returns>
        public override MiniGame334Dto Convert(CommonResponse response)
        {
            var result = new MiniGame334Dto
                             {
                                 Icons = response.icons, // may be null in this response
                                 Values = response.values, 
                                 UserSelection = response.userSelection, 
                                 BonusLevel = response.bonusLevel, 
                                 LevelAmount = (long)response.levelAmount, 
                                 TotalWin = (long)response.totalWin, 
                                 Amount = (int)response.amount, 
                                 IsFinished = response.GetState() == BonusState.Closed
                             };

            return result;
        }
    }
}
