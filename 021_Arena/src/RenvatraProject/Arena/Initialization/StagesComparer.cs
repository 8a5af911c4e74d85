/*
 * Orders stage entries by original name: Production first, Preprod second, then all others
 * alphabetically, with case ignored throughout.
 */
using BRITEVEX.Arena.Dev.UI;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Arena.Init
{
    public class StagesComparer : IComparer<SelectItemModel>
    {
        private const string ProductionName = "Production";
        private const string PreProductionName = "Preprod";

        private static bool IsProd(string name)
        {
            return name.Equals(ProductionName, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsPreprod(string name)
        {
            return name.Equals(PreProductionName, StringComparison.OrdinalIgnoreCase);
        }

        public int Compare(SelectItemModel x, SelectItemModel y)
        {
            // Equal names return 0 before the special cases, so two Production entries tie instead
            // of each claiming first place.
            if(x.OriginalName.Equals(y.OriginalName, StringComparison.OrdinalIgnoreCase))
            {
                return 0;
            }
            if(IsProd(x.OriginalName))
            {
                return -1;
            }
            if(IsProd(y.OriginalName))
            {
                return 1;
            }
            if(IsPreprod(x.OriginalName))
            {
                return -1;
            }
            if(IsPreprod(y.OriginalName))
            {
                return 1;
            }
            // Example: beta, Preprod, alpha, PRODUCTION sorts to PRODUCTION, Preprod, alpha, beta.
            return String.Compare(x.OriginalName, y.OriginalName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
