/*
 * Drives the super free spins panel and its progress counter by posting named events to their
 * state machines. The panel switches between "show" and "default". Progress events are built from
 * two patterns: "show_N" steps the counter to N with its animation, and "static_N" sets a resting
 * value. IsValid depends only on the panel node.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Controllers;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionView
    {
        private const string ShowPattern = "show_{0}";
        private const string StaticPattern = "static_{0}";

        private readonly ControlNode _panel;
        private readonly ControlNode _progress;

        /// <summary>
        /// Only the panel is checked; the progress node may be missing while IsValid is still true.
        /// </summary>
        public bool IsValid
        {
            get { return _panel != null; }
        }

        public SuperFreeSpinsPromotionView(SlotScenes scenes)
        {
            _panel = scenes.ReelScene.FindById<ControlNode>("super_fs");
            _progress = scenes.ReelScene.FindById<ControlNode>("freespins");
        }

        public void Show()
        {
            _panel.PostStateMachineEvent("show");
        }

        public void Hide()
        {
            _panel.PostStateMachineEvent("default");
        }

        public void IncrementProgres(int value)
        {
            _progress.PostStateMachineEvent(String.Format(ShowPattern, value));
        }

        public void SetProgres(int value)
        {
            // Positive values post a resting state, e.g. 3 posts "static_3". Zero or below posts
            // "show_0".
            if (value > 0)
            {
                _progress.PostStateMachineEvent(String.Format(StaticPattern, value));
            }
            else
            {
                _progress.PostStateMachineEvent(String.Format(ShowPattern, 0));
            }
        }
    }
}
