/*
 * Holds a created bonus's id, its type as text, and its typed identifier.
 */
using BRITEVEX.Bonuses.API.Models;

namespace BRITEVEX.Shared.Messaging
{
  public class BonusCreatedDto
  {
    public string bonusId;
    public string bonusType;
    public BonusTypeId bonusTypeId;
  }
}
