/*
 * Translates between FeaturesType values and their text names by a linear search over a list of
 * pairs supplied at construction. A shared default instance is built once from the common type
 * map. Both lookups return the first matching pair, so if a type or text appears twice, list order
 * decides which mapping wins. Neither lookup throws on an unmapped input.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Networking.Model
{
    public class FeatureTypeConverter : IFeatureTypeConverter
    {
        private readonly List<KeyValuePair<FeaturesType, string>> _typeCorrespondences;

        public FeatureTypeConverter(List<KeyValuePair<FeaturesType, string>> typeCorrespondences)
        {
            _typeCorrespondences = typeCorrespondences;
        }

        /// <summary>
        /// Used by the trigger-matching extensions whenever a caller passes no converter of its
        /// own.
        /// </summary>
        public static IFeatureTypeConverter DefaultFeatureTypeConverter =
            new FeatureTypeConverter(Slots.Games.Common.CommonConstants.FeatureType.TypeMap);

        public FeaturesType ConvertToFeaturesType(string textType)
        {
            // Text that no pair maps falls through to FeaturesType.None instead of throwing.
            var result = FeaturesType.None;
            for (var i = 0; i < _typeCorrespondences.Count; i++)
                if (_typeCorrespondences[i].Value == textType)
                {
                    result = _typeCorrespondences[i].Key;
                    break;
                }
            return result;
        }

        public string ConvertToTextType(FeaturesType featuresType)
        {
            // A type that no pair maps yields string.Empty rather than null.
            var result = string.Empty;
            for (var i = 0; i < _typeCorrespondences.Count; i++)
                if (_typeCorrespondences[i].Key == featuresType)
                {
                    result = _typeCorrespondences[i].Value;
                    break;
                }
            return result;
        }
    }
}
