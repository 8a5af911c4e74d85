/*
 * Builds the club repository and benefit models and offers checks that log and reject malformed
 * DTOs. One SlotoClubSettings instance is shared by the data and message models the builder
 * creates.
 */
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

using XLog;
using Linq.Extras;
using BRITEVEX.Analytics;

namespace BRITEVEX.Shared.SlotoClub.Model
{
  public class SlotoClubModelBuilder {
    private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubModelBuilder");

    private readonly SlotoClubSettings _slotoClubSettings;
    private readonly SlotoClubArenaBuilder _slotoClubArenaBuilder;
    private readonly RenvatraAnalytics _analytics;

    public SlotoClubModelBuilder(SlotoClubSettings slotoClubSettings, SlotoClubArenaBuilder slotoClubArenaBuilder, RenvatraAnalytics analytics) {
      _slotoClubSettings = slotoClubSettings;
      _slotoClubArenaBuilder = slotoClubArenaBuilder;
      _analytics = analytics;
    }

    public ISlotoClubModelRepository BuildSlotoClubModelRepository(SlotoClubDataDto slotoClubDto) {
      if(slotoClubDto == null) {
        // A null DTO yields the shared empty repository rather than null.
        return SlotoClubModelRepositoryEmpty.Instance;
      }

      // The build does not call IsSlotoClubDtoCorrect itself. Each of the three models is filled
      // from the same DTO and keeps its own copy of the state.
      var slotoClubData = new SlotoClubDataModel(_slotoClubSettings);
      slotoClubData.UpdateData(slotoClubDto);

      var slotoClubMessage = new SlotoClubMessageModel(_slotoClubSettings, _analytics);
      slotoClubMessage.UpdateData(slotoClubDto);

      var slotoClubArena = new SlotoClubArenaModel(_slotoClubArenaBuilder);
      slotoClubArena.UpdateData(slotoClubDto);

      return new SlotoClubModelRepository(slotoClubData, slotoClubMessage, slotoClubArena);
    }

    public bool IsSlotoClubDtoCorrect(SlotoClubDataDto slotoClubDto) {
      if(slotoClubDto == null) {
        Log.Error("SlotoClub: Failed to build SlotoClubModelRepository. SlotoClubDto is null.");
        return false;
      }

      // Rejects negative points or secondsInClub, a threshold of zero or less, and missing passes
      // or benefits. commonConfigs is read without a null check.
      if (slotoClubDto.clubPoints < 0 ||
          slotoClubDto.commonConfigs.threshold <= 0 ||
          slotoClubDto.commonConfigs.secondsInClub < 0 ||
          slotoClubDto.passes == null ||
          slotoClubDto.commonConfigs.benefits == null) {
        Log.Error("SlotoClub: Sloto club data isn't correct");
        return false;
      }
      return true;
    }

    public bool IsSlotoClubExchangeRateDtoCorrect(SlotoClubExchangeRateDto exchangeRateDto) {
      if (exchangeRateDto == null ||
          exchangeRateDto.dollarClubPointsDtos == null) {
        Log.Error("SlotoClub: Sloto club exchange rate data isn't correct");
        return false;
      }
      return true;
    }

    public bool IsSlotoClubMessageDtoCorrect(SlotoClubProgressMessage messageDto) {
      if(messageDto == null) {
        Log.Error("SlotoClub: Failed to build SlotoClubModelRepository. SlotoClubProgressMessage is null.");
        return false;
      }

      // Also requires at least one reward, plus non-null passEvents and passes.
      if (messageDto.threshold <= 0 ||
          messageDto.rewards.IsNullOrEmpty() ||
          messageDto.passEvents == null ||
          messageDto.passes == null) {
        Log.Error("SlotoClub: Sloto club message data isn't correct");
        return false;
      }
      return true;
    }

    public SlotoClubBenefitModel BuildSlotoClubBenefit(GameModel gameModel, bool isUnlock) {
      if (gameModel == null) {
        Log.Error("SlotoClub: SlotoClubBenefitModel wasn't built because gameModel was null");
        // A null game model gives SlotoClubBenefitModel.Empty and logs an error.
        return SlotoClubBenefitModel.Empty;
      }
      return new SlotoClubBenefitModel(gameModel, isUnlock);
    }
  }
}
