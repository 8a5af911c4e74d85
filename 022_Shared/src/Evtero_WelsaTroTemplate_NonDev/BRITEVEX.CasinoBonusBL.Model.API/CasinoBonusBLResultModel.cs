/*
 * Converts a received roll result into model objects. The dice array is copied, accumulatedWin is
 * taken as it is, and each result entry becomes a new CasinoBonusBLItemResultModel in the same
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.CasinoBonusBL.API.Model;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.Model.API
{
    public class CasinoBonusBLResultModel
    {
        public CasinoBonusBLItemResultModel[] Result;
        public int[] Dices;
        public double AccumulatedWin;

        public void SetCasinoBonusData(CasinoBonusBLResultDtoModel data)
        {
            // Because the array is copied, later changes to the received array don't show here;
            // null dices or a null result throws.
            Dices = data.dices.ToArray();
            AccumulatedWin = data.accumulatedWin;
            var list = new List<CasinoBonusBLItemResultModel>();
            foreach (var itemResultModel in data.result)
            {
                var item = new CasinoBonusBLItemResultModel();
                item.SetCasinoBonusData(itemResultModel);
                list.Add(item);
            }

            Result = list.ToArray();
        }
    }
}
