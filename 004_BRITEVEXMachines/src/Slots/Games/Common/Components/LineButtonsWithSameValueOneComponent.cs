/*
 * Adds the scene's "line_btn_1_left" and "line_btn_1_right" buttons to the line buttons the base
 * initializer collects, then disables the buttons. It also treats any button whose id contains
 * "_left" or "_right" as line value 1, so both side buttons act as one shared line button.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class LineButtonsWithSameValueOneComponent : LineButtonsComponent
    {
        public LineButtonsWithSameValueOneComponent(BetManager betManager)
            : base(betManager)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            var lineButtonsLeft = GameEnvironment.RootScene.FindAllById<Button>("line_btn_1_left");
            lineButtonsLeft.AddRange(GameEnvironment.RootScene.FindAllById<Button>("line_btn_1_right"));

            _lineButtons.AddRange(lineButtonsLeft);
            DisableButtons();
        }

        protected override int ExtractId(IGameComponent sceneObject)
        {
            // The substring test matches anywhere in the id, so "line_btn_1_left" and any other id
            // containing "_left" or "_right" return 1. Ids without either substring fall through
            // to the base rule.
            if (sceneObject.Id.String.Contains("_left") ||
                sceneObject.Id.String.Contains("_right"))
            {
                return 1;
            }

            return base.ExtractId(sceneObject);
        }
    }
}
