/*
 * Mutable result holder wrapping one DateTime, DateTime.MinValue by default.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
  using System;

  public class GetExpireResult
  {
    public DateTime Result;
  }
}
