/*
 * Draws and plays win lines against per-mode line renderers and line models. A reels-mode id is
 * taken from the selector for the latest response: the independent mode while a regular respin is
 * active, and the default mode otherwise. That id is then the key into both the renderer and the
 * model collections.
 */
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents
{
    /// <summary>
    /// Компонент для проигрывания выигрышей в Cash-играх в соответствии с ID адаптивном режима отрисовки барабанов,
    /// что обеспечивает работу нескольких режимов отрисовки барабанов одновременно
    /// </summary>
    public class CashSlotShowLinesComponent : ShowLinesComponent
    {
        /// <summary>
        /// Селектор режимов отрисовки барабанов
        /// </summary>
        public ICashReelsModeIdSelector CashReelsModeIdSelector;

        private readonly MultiEngineLineRendererComponent _lineRendererComponent;
        private readonly MultiEngineLineModelComponent _lineModelComponent;

        public CashSlotShowLinesComponent(BetManager betManager, 
            MultiEngineLineRendererComponent lineRendererComponent, 
            MultiEngineLineModelComponent lineModelComponent) 
            : base(betManager)
        {
            _lineRendererComponent = lineRendererComponent;
            _lineModelComponent = lineModelComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The selector is a public field that may be set before initialization. Only when it
            // is still null is a default built from CashSlotConstants, where "regular" and
            // "freespins" map to 0 in the default set and to 1 in the independent set.
            if (CashReelsModeIdSelector == null)
            {
                CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotConstants.DefaultReelsModeIds,
                    CashSlotConstants.IndependentReelsModeIds);
            }
        }

        protected override List<ColoringLine> GetDrawableLines()
        {
            // Falls back to StartGameResponse when there is no previous response yet, such as on
            // the first display after loading.
            var spinResponse = PreviousResponse ?? StartGameResponse; 
            var reelsModeId = GameEnvironment.SlotState.IsRegularRespin
                ? CashReelsModeIdSelector.GetIndependentReelsModeId(spinResponse)
                : CashReelsModeIdSelector.GetDefaultReelsModeId(spinResponse);

            // The mode id must exist in LineRenderObjects, otherwise the lookup throws.
            return _lineRendererComponent.LineRenderObjects[reelsModeId].DrawableLines;
        }

        /// <summary>
        /// Uses the same mode choice as GetDrawableLines. The two must stay identical, or the lines
        /// drawn would come from a different mode than the line model.
        /// </summary>
        protected override ILineModel GetLineModel()
        {
            var spinResponse = PreviousResponse ?? StartGameResponse;    
            var reelsModeId = GameEnvironment.SlotState.IsRegularRespin
                ? CashReelsModeIdSelector.GetIndependentReelsModeId(spinResponse)
                : CashReelsModeIdSelector.GetDefaultReelsModeId(spinResponse);

            return _lineModelComponent.LineModels[reelsModeId];
        }
    }
}
