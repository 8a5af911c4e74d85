/*
 * Holds the data and animation source for one feature. Build turns a spin response into a DTO
 * through the builder, and SetFeatureContext stores the scene context and initializes the action
 * source with it. CreateAnimationById then hands both stored values to the action source. Call
 * SetFeatureContext and Build first, because until then the context and DTO passed on are null.
 */
using System;
using Linq.Extras;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureContainer.Core.Abstracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureContainer.Core
{
    public class Container<TDto> : IContainer
        where TDto : class
    {
        private readonly IBuilder<TDto> _builder;
        private readonly IActionSource<TDto> _actionSource;

        private TDto _dto;
        private FeatureContext _featureContext;

        /// <summary>
        /// Both dependencies are required and are checked in order, so a null builder throws before
        /// actionSource is looked at.
        /// </summary>
        public Container(IBuilder<TDto> builder, IActionSource<TDto> actionSource)
        {
            if (builder == null)
            {
                throw new ArgumentNullException($"'{nameof(builder)}' can't be null!");
            }
            _builder = builder;

            if (actionSource == null)
            {
                throw new ArgumentNullException($"'{nameof(actionSource)}' can't be null!");
            }
            _actionSource = actionSource;
        }

        public AbstractIntervalAction CreateAnimationById(string id)
        {
            return _actionSource.GetAnimationById(id, _featureContext, _dto);
        }

        public void SetFeatureContext(FeatureContext featureContext)
        {
            if (featureContext == null)
            {
                throw new ArgumentNullException($"'{nameof(featureContext)}' can't be null!");
            }

            _featureContext = featureContext;
            _actionSource.Initialize(featureContext);
        }

        public void Build(SpinResponseEx response)
        {
            // Each call replaces the previous DTO, so animations created afterwards use the latest
            // response.
            _dto = _builder.Build(response);
        }
    }
}
