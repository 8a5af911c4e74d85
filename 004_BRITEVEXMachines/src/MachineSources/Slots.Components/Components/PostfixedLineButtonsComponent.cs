/*
 * Line buttons for scenes that have a left and a right button per line, whose ids carry a postfix
 * after the line number.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Components
{
    public class PostfixedLineButtonsComponent : LineButtonsComponent
    {
        /// <summary>
        /// Read in GetAllLineButtons during initialization, so both postfixes must be set before
        /// then.
        /// </summary>
        public string LeftPostfix = string.Empty;
        public string RightPostfix = string.Empty;

        private Regex IdExtractionRegex = new Regex("line_btn_(\\d{1,2})");


        public PostfixedLineButtonsComponent(BetManager betManager)
            : base(betManager)
        {
        }


        protected override IEnumerable<Button> GetAllLineButtons()
        {
            // Left then right button for each line, so the list holds two entries per line.
            var buttons = new List<Button>(_betManager.MaxLines * 2);
            for (var i = 1; i <= _betManager.MaxLines; i++)
            {
                var leftButton = GameEnvironment.RootScene.FindById<Button>(Pattern + i + LeftPostfix);
                var rightButton = GameEnvironment.RootScene.FindById<Button>(Pattern + i + RightPostfix);
                buttons.Add(leftButton);
                buttons.Add(rightButton);
            }

            return buttons;
        }


        protected override int ExtractId(IGameComponent sceneObject)
        {
            // Takes only the one or two digits after "line_btn_", so a trailing postfix stays out
            // of the parse: "line_btn_12L" gives 12.
            return int.Parse(IdExtractionRegex.Match(sceneObject.Id.String).Groups[1].Value);
        }
    }
}
