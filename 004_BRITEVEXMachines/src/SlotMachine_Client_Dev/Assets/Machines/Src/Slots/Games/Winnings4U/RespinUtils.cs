using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Respin
{
  public static class RespinUtils
  {
    /// <summary>
    /// Проверка: разыграна ли эта игра в респин моде
    /// </summary>
    public static bool IsRespin(this SpinResponseEx response)
    {
      return response.RespinCount > 0;
    }


    /// <summary>
    /// Переворачивает список рилов - в результате каждый "рил" состоит из одного из элементов каждого рила
    /// </summary>
    public static List<List<int>> FlipReels(IReadOnlyList<List<int>> reels)
    {
      var result = new List<List<int>>();

      for (var i = 0; i < reels[0].Count; i++)
      {
        result.Add(new List<int>());
        foreach (var reel in reels)
        {
          result[i].Add(reel[i]);
        }
      }

      return result;
    }
  }
}
