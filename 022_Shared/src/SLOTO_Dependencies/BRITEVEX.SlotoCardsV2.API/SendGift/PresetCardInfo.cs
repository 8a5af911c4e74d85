/*
 * Immutable card preselection: a card id and an iteration, both defaulting to -1; the iteration
 * may be left out.
 */
namespace BRITEVEX.SlotoCardsV2.API.SendGift
{
  public class PresetCardInfo
  {
    public int SelectedCardId { get; }

    public int Iteration { get; }

    public const int DefaultCardId = -1;

    public const int DefaultIteration = -1;

    public PresetCardInfo(int selectedCardId, int iteration = PresetCardInfo.DefaultIteration)
    {
      this.SelectedCardId = selectedCardId;
      this.Iteration = iteration;
    }
  }
}
