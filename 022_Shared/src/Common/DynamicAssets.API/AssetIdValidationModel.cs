/*
 * An id is valid if it is non-empty, does not start with "-" and is not "0"; AreValid also needs
 * at least one id.
 */
using System.Linq;

namespace BRITEVEX.DynamicAssets.API
{
    public static class AssetIdValidationModel
    {
        public static bool IsValid(string id) =>
            !string.IsNullOrEmpty(id) &&
            !id.StartsWith("-") &&
            id != "0";

        public static bool AreValid(string[] ids) => ids.Length > 0 && ids.All(IsValid);
    }
}
