#region

using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

#endregion

namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
  /// <summary>
  ///   Класс конвертёра
  /// </summary>
  public class PetConverter : ServerConverter<PetDto>
  {
    public override PetDto Convert(CommonResponse response)
    {
      var dto = new PetDto
      {
        LevelAmount = (long)response.levelAmount,
        TotalWin = (long)response.amount,
        SelectedIndex = response.userSelection,
        Multiplayer = response.multiplayer > 0 ? response.multiplayer : 1
      };

      if (response.zIcons != null && response.zIcons.Any())
      {
        var petTypes = response.zIcons.Select(System.Convert.ToInt32).ToList();

        // zIcons в ГНРЕ всегда массив.
        // Если  zIcons содержит всего 1 значение – значит показали только выбранного зверька.
        dto.PetType = (PetTypes) (petTypes.Count > 1 ? petTypes[response.userSelection] : petTypes.First());

        if (petTypes.Count > 1)
        {
          // Бонусная игра окончена
          dto.Finished = true;

          // Возможные выигрыши 
          dto.Icons = response.icons;

          // Зверьки, которые показываем после окончания игры
          dto.DimmedTypes = new System.Collections.Generic.List<PetTypes>();
          foreach (var petType in petTypes)
          {
            dto.DimmedTypes.Add((PetTypes)petType);
          }
        }
      }

      return dto;
    }
  }
}
