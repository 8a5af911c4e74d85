/*
 * Reads level and progress from a pushed chips message by scanning each dictionary in the
 * stageData array. A later entry overwrites an earlier one; for example, levels 3 then 4 give
 * Level 4.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.TrillionaireFactory.JackpotStageDto
{
  public class StageDataMessageDto
  {
    public int Level;
    public double Progress;

    public StageDataMessageDto(Dictionary<string, object> data)
    {
      this.Deserialize(data);
    }

    private void Deserialize(Dictionary<string, object> data)
    {
      // Null data or a missing stageData key leaves Level and Progress at 0, which the caller logs
      // as missing.
      if (data == null || !data.ContainsKey("stageData"))
        return;
      foreach (Dictionary<string, object> dictionary in (object[]) data["stageData"])
      {
        if (dictionary.ContainsKey("level"))
          this.Level = Convert.ToInt32(dictionary["level"]);
        if (dictionary.ContainsKey("progress"))
          this.Progress = Convert.ToDouble(dictionary["progress"]);
      }
    }
  }
}
