/*
 * Two-way mapping between textual feature type names and the FeaturesType enum.
 */
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public interface IFeatureTypeConverter
    {
        FeaturesType ConvertToFeaturesType(string textType);

        string ConvertToTextType(FeaturesType featuresType);
    }
}
