/*
 * Drives the scatter pick panel. OnInitialize finds one panel icon per reel and the pick button
 * inside each. ShowStart plays sounds, shows the panel with a fade and moves icons onto the
 * scatter rows. WaitForSelection returns the picked button's position, ShowResult labels and marks
 * the picks, and ShowFinish undoes ShowStart. Reels without a panel icon are filtered out, so
 * buttons, icons and result values share one compacted order, and OnInitialize must run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI.Controls;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game317
{
    internal class WitchyWinsScatterGameAnimationComponent : SlotComponentBase
    {
        private SceneObject _panel;
        private FadeSceneObject _fade;
        private SceneObject[] _icons;
        private Button[] _buttons;
        private BaseSoundSceneObject _bgSound;

        public async Task<int> WaitForSelection()
        {
            // _buttons is set only by OnInitialize, so a null array means selection was requested
            // before initialization.
            if (_buttons == null)
            {
                throw new System.ArgumentException("Component must be initialized before");
            }

            // A fresh handler per call subscribes to every button and resolves on the first touch.
            var handler = new WitchyWinsScatterGameSelectionHandler(_buttons);
            return await handler.Result;
        }

        protected override void OnInitialize()
        {
            _panel = GameEnvironment.RootScene.FindById<SceneObject>("scatter");
            _fade = new FadeSceneObject(GameEnvironment.RootScene.Game, GameEnvironment.RootScene.ContentManager);
            // One slot per reel; entries stay null where the panel has no scatter_i object.
            _icons = new SceneObject[GameEnvironment.ReelConfig.ReelCount];
            _bgSound = (BaseSoundSceneObject)GameEnvironment.Sounds.FindById<SceneObject>("scatter_background").Components.All.First();
            for (var i = 0; i < _icons.Length; i++)
            {
                _icons[i] = _panel.FindById<SceneObject>(string.Format("scatter_{0}", i));
            }

            // Compacted array, so button 1 belongs to the second existing icon, not necessarily to
            // reel 1.
            _buttons = _icons.Where(x => x != null).Select(x => x.FindById<Button>("scatter_pick")).ToArray();
        }

        public void ShowStart(List<List<int>> viewReels)
        {
            _bgSound.Play();
            PlayScatterSound("scatter_welcome");
            _panel.StateMachine.PostEvent(new ParamEvent<FastString>("show"));
            // Removed again in ShowFinish.
            _panel.AddChild(_fade);

            foreach (var button in _buttons)
            {
                button.StateMachine.PostEvent(new ParamEvent<FastString>("up"));
            }

            viewReels.Foreach((reel, line, index) =>
            {
                if (_icons[reel] == null || !Params.ScatterIcons.Contains(index))
                {
                    return;
                }

                var icon = _icons[reel];
                var offset = GameEnvironment.ReelConfig.SymbolSize.Y * line;
                icon.Model.Position = new Vector2D(icon.Model.Position.X, offset);
                icon.StateMachine.PostEvent(new ParamEvent<FastString>("anim0"));
            });
        }

        public async Task ShowResult(double[] values, int index)
        {
            // Filtered the same way as _buttons, so values[i] and _buttons[i] refer to the same
            // icon; values needs at least that many entries.
            var texts = _icons.Where(x => x != null).ToArray();
            for (var i = 0; i < texts.Length; i++)
            {
                var labels = texts[i].FindByType<TextSceneObject>();
                foreach (var label in labels)
                {
                    label.Text = values[i].ToCommaSeparatedStringWithFractional();
                }
            }

            PlayScatterSound("scatter_item_win");
            _buttons[index].StateMachine.PostEvent(new ParamEvent<FastString>("win"));
            // The selected pick is shown alone for one second before the others are marked as
            // lost, and then all stay visible for three more seconds.
            await Task.Delay(1000);

            for (var i = 0; i < texts.Length; i++)
            {
                if (i == index)
                {
                    continue;
                }

                _buttons[i].StateMachine.PostEvent(new ParamEvent<FastString>("lose"));
            }

            await Task.Delay(3000);
        }

        public void HideAnimation()
        {
            _panel.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
            var icons = _icons.Where(x => x != null);
            foreach (var icon in icons)
            {
                icon.StateMachine.PostEvent(new ParamEvent<FastString>("default"));
            }
        }

        public void ShowFinish()
        {
            HideAnimation();
            // Reverses ShowStart by stopping the background sound started there and removing the
            // fade it added.
            _bgSound.Stop();
            _panel.RemoveChild(_fade);
        }

        public void PlayScatterSound(string soundName)
        {
            // Plays the first component of the sound scene object found by id.
            var sound = (BaseSoundSceneObject)GameEnvironment.Sounds.FindById<SceneObject>(soundName).Components.All[0];
            sound.Play();
        }
    }
}
