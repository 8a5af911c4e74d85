/*
 * Reads the won reward and the next-stage reward from a pushed chips message by scanning each
 * dictionary in the stageWin array. A later entry overwrites an earlier one, and absent fields
 * stay 0, which the caller logs as missing.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.TrillionaireFactory.JackpotStageDto
{
  public class StageDataRewardMassageDto
  {
    public double Reward;
    public double NextReward;

    public StageDataRewardMassageDto(Dictionary<string, object> data)
    {
      this.Deserialize(data);
    }

    private void Deserialize(Dictionary<string, object> data)
    {
      if (data == null || !data.ContainsKey("stageWin"))
        return;
      foreach (Dictionary<string, object> dictionary in (object[]) data["stageWin"])
      {
        if (dictionary.ContainsKey("stageReward"))
          this.Reward = Convert.ToDouble(dictionary["stageReward"]);
        if (dictionary.ContainsKey("nextStageReward"))
          this.NextReward = Convert.ToDouble(dictionary["nextStageReward"]);
      }
    }
  }
}
