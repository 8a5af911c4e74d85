namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
  #region

  using System.Collections.Generic;
  using NewMinigameEngine.Core;

  #endregion

  /// <summary>
  ///   Класс, содержащий ответ сервера
  /// </summary>
  public class PetDto : DtoBase
  {
    /// <summary>
    ///   Индекс выбранного зверька
    /// </summary>
    public int SelectedIndex;

    /// <summary>
    ///   Окончена ли бонусная игра
    /// </summary>
    public bool Finished;

    /// <summary>
    ///   Зверёк, который был вытащен
    /// </summary>
    public PetTypes PetType;

    /// <summary>
    ///   Зверьки, которые показываем после окончания игры
    /// </summary>
    public List<PetTypes> DimmedTypes;
    public int Multiplayer;
  }
}
