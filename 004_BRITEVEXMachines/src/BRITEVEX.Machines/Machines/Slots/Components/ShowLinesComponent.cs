/*
 * Redraws the payline overlay whenever the bet manager reports a non-silent change in line count,
 * but only between start and stop. It first ends any running transition-to-idle animations. It
 * then refills the renderer's drawable list with the first N lines of the line model. Subclasses
 * can change the count, the target list or the model through the three virtual hooks.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.BottomPanel;
using Evtero;
using System.Collections.Generic;
using ReelsEngine.Lines;

namespace BRITEVEX.Machines.Slots.Components
{
    public class ShowLinesComponent: SlotComponentBase
    {
        private readonly BetManager _betManager;

        public ShowLinesComponent(BetManager betManager)
        {
            _betManager = betManager;
        }

        protected override void OnStart()
        {
            _betManager.LinesChanged += ShowLines;
        }

        protected override void OnStop()
        {
            _betManager.LinesChanged -= ShowLines;
        }

        void ShowLines(int lines, bool silent)
        {
            if (silent)
                return;

            StateMachine.RegularSpinToIdle.Animation?.End();
            StateMachine.BonusToIdle.Animation?.End();

            var drawableLines = GetDrawableLines();
            var lineModel = GetLineModel();
            drawableLines.Clear();

            lines = PrepareLineCount(lines);
            for (var i = 0; i < lines; i++)
            {
                drawableLines.Add(lineModel.GetLine(i));
            }

        }

        protected virtual int PrepareLineCount(int lines)
        {
            return lines;
        }

        protected virtual List<ColoringLine> GetDrawableLines()
        {
            return GameEnvironment.LineRenderObject.DrawableLines;
        }

        protected virtual ILineModel GetLineModel()
        {
            return GameEnvironment.LineModel;
        }
        
    }
}
