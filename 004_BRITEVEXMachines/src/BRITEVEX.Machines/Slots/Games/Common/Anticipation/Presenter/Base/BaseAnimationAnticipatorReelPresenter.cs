/*
 * Builds, at Init, one ReferenceAnticipator per reel for each configured anticipator that this
 * presenter handles. Each entry gets its scene node and its position relative to the render
 * object. The ids come from the constructor or, when that array is null, from every resource
 * config. Nodes come from the GetSceneObjByReelIndex factory, which by default searches the scene
 * source with each name pattern in turn. Clear later removes all these entries from the render
 * object's list, and subclasses find entries by id, game field and reel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Contract;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Presenter.Base
{
    public abstract class BaseAnimationAnticipatorReelPresenter : BaseAnticipatorReelPresenter
    {
        protected List<ReferenceAnticipator> ReferenceAnticipators;
        private int[] _anticipatorsIds;
        private readonly IReadOnlyList<string> _anticipaterPatterns;

        protected BaseAnimationAnticipatorReelPresenter(int[] anticipatorsIds, 
            IReadOnlyList<string> anticipaterPatterns, bool isBackgroundHolderUsage) : base(isBackgroundHolderUsage)
        {
            _anticipatorsIds = anticipatorsIds;
            _anticipaterPatterns = anticipaterPatterns;
        }

        public override void Init(BaseAnticipatorInitContext context)
        {
            // A factory that a subclass assigned before Init is kept; only a missing one is
            // replaced by the default pattern search.
            if (GetSceneObjByReelIndex == null)
            {
                GetSceneObjByReelIndex = GetDefaultSceneObjByReelIndex;
            }
            
            // Order matters: base.Init fills AnticipationResourceConfigs, which
            // InitAnticipationIds and the AnticipatorsIds getter need, and the id list must exist
            // before the reference list is built.
            base.Init(context);
            InitAnticipationIds();
            ReferenceAnticipators = InitReferenceAnticipatorInfo(context);
        }

        /// <summary>
        /// Guarded accessor that throws InvalidOperationException until base.Init has set the
        /// configs.
        /// </summary>
        protected int[] AnticipatorsIds
        {
            get
            {
                if (AnticipationResourceConfigs == null)
                {
                    throw new InvalidOperationException("Data did't initializate. Please use property after base.Init()");
                }

                return _anticipatorsIds;
            }
        }

        protected void Clear()
        {
            foreach (var referenceAnticipator in ReferenceAnticipators)
            {
                AnticipatorsRenderObject.Anticipators.Remove(referenceAnticipator);
            }
        }

        private void InitAnticipationIds()
        {
            if (_anticipatorsIds == null)
            {
                // Example: configs with ids 2, 5, 2 give [2, 5, 2]; duplicates are kept and only
                // feed Contains checks.
                _anticipatorsIds = new int[AnticipationResourceConfigs.Count];
                for (var i = 0; i < AnticipationResourceConfigs.Count; i++)
                {
                    _anticipatorsIds[i] = AnticipationResourceConfigs[i].AnticipatorId;
                }
            }
        }
        
        private List<ReferenceAnticipator> InitReferenceAnticipatorInfo(BaseAnticipatorInitContext context)
        {
            var referenceAnticipators = new List<ReferenceAnticipator>();

            foreach (var anticipationResourceConfig in AnticipationResourceConfigs)
            {
                // Configs whose id is not handled are skipped. Two configs with the same id and
                // game field produce duplicate entries for each reel, and GetSceneObject returns
                // the first.
                if (AnticipatorsIds.Contains(anticipationResourceConfig.AnticipatorId))
                {
                    var gameFieldIndex = anticipationResourceConfig.GameFieldId;
                    // First throws when no geometry model exists for the config's game field.
                    var reelCount = context.GameFieldGeometryModel.Where(m => m.GameFieldIndex == gameFieldIndex).Select(m => m.ReelsAmount).First();
                    for (var reelIndex = 0; reelIndex < reelCount; reelIndex++)
                    {
                        // The reel's world position is converted into the render object's local
                        // space with its inverse transform.
                        var position = context.PositionOnReelsDto.GetPositionOnReelsEngineDto(gameFieldIndex).GetWorldPositionOnReels(reelIndex);
                        // The factory can return null when no pattern matches; the entry is added
                        // anyway with a null node.
                        var sceneObject = GetSceneObjByReelIndex(anticipationResourceConfig.AnticipatorId,
                            gameFieldIndex, reelIndex, context.SceneObjectSource);
                        
                        var referenceAnticipation = new ReferenceAnticipator
                        {
                            Anticipator = sceneObject,
                            Position = context.ReferenceAnticipatorsRenderObject.GetGameComponent().TransformModel.InvertTransformVector(position),
                            GameField = gameFieldIndex,
                            Reel = reelIndex,
                            AnticipatorId = anticipationResourceConfig.AnticipatorId
                        };

                        referenceAnticipators.Add(referenceAnticipation);
                    }
                    
                }
            }

            return referenceAnticipators;
        }
        
        /// <summary>
        /// Each pattern is a format string with {0} as the anticipator id, {1} as the game field
        /// index and {2} as the reel index. The first pattern that names an existing node wins, so
        /// more specific patterns must come first.
        /// </summary>
        private AbstractNode GetDefaultSceneObjByReelIndex(int anticipatorId, int gameFieldIndex, int reelIndex, AbstractNode sceneObjectSource)
        {
            foreach (var pattern in _anticipaterPatterns)
            {
                var anticipator = sceneObjectSource.FindById<AbstractNode>(string.Format(pattern, anticipatorId, gameFieldIndex, reelIndex));
                if (anticipator != null)
                {
                    return anticipator; 
                }
            }

            return null;
        }
    }
}
