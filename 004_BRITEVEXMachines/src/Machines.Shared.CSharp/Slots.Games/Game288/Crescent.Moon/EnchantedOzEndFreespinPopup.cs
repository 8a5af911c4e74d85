/*
 * Shows the end-of-free-spins popup themed for the minigame that just finished. The constructor
 * collects every multiplier text object once. WithParams maps the minigame id to a theme, switches
 * the scene to that theme and wires its back button to close the popup. It also writes the
 * multiplier into each collected text. SetPage forwards a page event to the theme's pages object,
 * so WithParams must run before SetPage because SetPage reads the theme that WithParams stores.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    [MachinesSceneResource("popups/freespins/scene.object")]
    public class EnchantedOzEndFreespinPopup : EndFreeSpinPopup
    {
        private readonly List<TextSceneObject> _multiplierText;
        /// <summary>
        /// Null until WithParams assigns it; SetPage dereferences it.
        /// </summary>
        private SceneObject _currentPopupTheme;
        private Button _backButton;

        public EnchantedOzEndFreespinPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _multiplierText = _sceneObject.FindAllById<TextSceneObject>(_S.multiplier_text);
        }

        public EnchantedOzEndFreespinPopup WithParams(int minigameId, int multiplier)
        {
            string stateName;
            // Id 1 selects "witch", and ids 3 and 13 both select "wizard". Any other id throws
            // before the scene is changed.
            switch (minigameId)
            {
                case 1:
                    stateName = "witch";
                    break;
                case 3:
                    stateName = "wizard";
                    break;
                case 13:
                    stateName = "wizard";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Minigame ID is invalid.");
            }

            // The same name is used both as the child object's id and as the state machine event,
            // so the scene must define both under that name.
            _currentPopupTheme = _sceneObject.FindById<SceneObject>(stateName);
            _sceneObject.PostStateMachineEvent(stateName);


            _backButton = _currentPopupTheme.FindById<Button>(_S.back_to_game);
            _backButton.Clicked += () => DoClose(Unit.Nothing);

            foreach (var mt in _multiplierText)
            {
                // For example, a multiplier of 3 shows "X3" in every copy.
                mt.Text = string.Format("X{0}", multiplier);
            }

            // Returning this lets callers chain further setters after it.
            return this;

        }

        public override void SetPage(string page)
        {
            // Searches only under the current theme; if there is no pages object or it has no
            // state machine, the page request is ignored.
            var pagesScene = _currentPopupTheme.BFSearch<SceneObject>(_S.pages);
            if (pagesScene != null)
                if (pagesScene.StateMachine != null)
                    pagesScene.PostStateMachineEvent(page);
        }
    }
}
