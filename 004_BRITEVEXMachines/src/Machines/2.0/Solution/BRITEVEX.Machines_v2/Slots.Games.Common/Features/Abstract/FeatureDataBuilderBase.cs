/*
 * Turns a server-response context into a model DTO, and a model DTO into a view DTO, with each
 * public method forwarding to its abstract counterpart. Initialize passes its context to an
 * OnInitialize hook that does nothing unless overridden.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    /// <summary>
    /// Provide functionality to get information is because cause this features (by server response)
    /// </summary>
    public abstract class FeatureDataBuilderBase
    {
        /// <summary>
        /// One PolylineExcluder is created per builder instance and shared by every calculation
        /// that builder's subclass makes.
        /// </summary>
        protected readonly global::ReelsEngine.Lines.PolylineExcluder PolylineExcluder = new global::ReelsEngine.Lines.PolylineExcluder();
        
        public abstract IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext);
        public abstract IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto);

        /// <summary>
        /// Passes the context through unchanged; the model returned here is the type
        /// CalculateViewDto takes as input.
        /// </summary>
        public IFeatureModelDto CalculateModelDto(IResponseFeatureContext featureContext)
        {
            return CustomCalculateModelDto(featureContext);
        }

        public IFeatureViewDto CalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return CustomCalculateViewDto(featureModelDto);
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
