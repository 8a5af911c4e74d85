/*
 * Answers whether a feature is active for a server response by forwarding Detect to the subclass's
 * CustomDetect. Its Initialize step calls an OnInitialize hook that is empty unless overridden.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    /// <summary>
    /// Provide functionality to detect is feature active
    /// </summary>
    public abstract class FeatureDetectorBase
    {
        protected abstract bool CustomDetect(IResponseFeatureContext featureContext);

        public bool Detect(IResponseFeatureContext featureContext)
        {
            return CustomDetect(featureContext);
        }
        
        public void Initialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            OnInitialize(featureInitializeContext);
        }

        protected virtual void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            
        }
    }
}
