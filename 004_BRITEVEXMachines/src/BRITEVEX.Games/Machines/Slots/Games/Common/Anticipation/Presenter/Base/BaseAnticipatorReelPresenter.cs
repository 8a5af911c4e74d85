/*
 * Holds the state shared by anticipator reel presenters and declares the three animation hooks a
 * presenter supplies: one at the start, one per reel event and one at the end. Init copies the
 * resource configs, holder node and geometry from the init context. It also picks either the
 * background or the regular render object, according to the flag given at construction. Subclasses
 * read these protected fields, so they stay null until Init has run.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data.Update;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base
{
    public abstract class BaseAnticipatorReelPresenter : IAnticipatorPresenter
    {
        protected IReadOnlyList<AnticipationResourceConfig> AnticipationResourceConfigs;
        protected ReferenceAnticipatorsRenderObject AnticipatorsRenderObject;
        protected IReadOnlyList<GameFieldGeometryModel> GameFieldGeometryModel;
        /// <summary>
        /// Factory that resolves a scene node from anticipator id, game field index, reel index and
        /// a source node; subclasses assign it.
        /// </summary>
        protected Func<int, int, int, AbstractNode, AbstractNode> GetSceneObjByReelIndex;
        protected AbstractNode FeatureHolder;
        protected bool IsBackgroundHolderUsage;
        
        public abstract AbstractIntervalAction EachReelAnim(int gameFieldIndex, int stoppedReelIndex, 
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext, ReelEventTrigger reelEventTrigger);

        public abstract AbstractIntervalAction StartAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext);
        public abstract AbstractIntervalAction EndAnim(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext actionFeatureContext);

        /// <summary>
        /// The constructor is internal, so only types in the same assembly can derive from this
        /// class directly.
        /// </summary>
        internal BaseAnticipatorReelPresenter(bool isBackgroundHolderUsage)
        {
            IsBackgroundHolderUsage = isBackgroundHolderUsage;
        }

        public virtual void Init(BaseAnticipatorInitContext context)
        {
            AnticipationResourceConfigs = context.AnticipationResourceConfigs;
            // The flag fixed at construction chooses which of the two render objects on the
            // context receives the anticipators.
            AnticipatorsRenderObject = IsBackgroundHolderUsage ? context.ReferenceBackgroundAnticipatorsRenderObject : context.ReferenceAnticipatorsRenderObject;
            FeatureHolder = context.AnticipatorHolder;
            GameFieldGeometryModel = context.GameFieldGeometryModel;
        }
    }
}
