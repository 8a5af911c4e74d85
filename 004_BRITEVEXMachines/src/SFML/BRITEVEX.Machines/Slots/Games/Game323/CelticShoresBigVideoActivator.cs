/*
 * Places big-video backgrounds for Celtic Shores super stacks. Wild stacks (icon ids 2 and 13) get
 * their own background object, named back_ plus the icon id, which is moved from the
 * wild-background holder into the low-icon background's parent. Other stacks use the base
 * behaviour. Only one wild background is placed at a time, and RemoveBackground returns it to the
 * holder before the base removal runs.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Games.Common.BigVideo;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    class CelticShoresBigVideoActivator : BigVideoActivator
    {
        private const string BgObjectTemplate = "back_{0}";
        private readonly int[] _wildIcons = new[] { 2, 13 };
        private readonly Vector2D _bgInitPosition;
        private readonly SceneObject _bgContainer;
        private readonly SceneObject _wildIconBgs;
        private readonly Vector2D _symbolSize;
        private readonly int _bgDrawOrder;

        private SceneObject _currentWildIconBg;

        public CelticShoresBigVideoActivator(BigVideoSceneObject bigVideo, SceneObject lowIconBg, SceneObject wildIconBgs, Vector2D symbolSize, IEnumerable<int> highIcons)
            : base(bigVideo, lowIconBg, symbolSize, highIcons)
        {
            // The low-icon background's draw order, parent and position are captured once, after
            // the base constructor has run, and reused for every wild background.
            _bgDrawOrder = lowIconBg.DrawOrder;
            _bgContainer = lowIconBg.SceneParent;
            _bgInitPosition = lowIconBg.Model.Position;
            _wildIconBgs = wildIconBgs;
            _symbolSize = symbolSize;
        }

        protected override void PlaceBackground(BigVideoParameters parameters)
        {
            if (_wildIcons.Contains(parameters.SuperStack.IconId))
            {
                // While a wild background is placed, further wild stacks leave it as it is.
                if (_currentWildIconBg == null)
                {
                    // Offset from the stack's position in symbols: with a symbol size of 100 by
                    // 120 and a stack at (2, 1), the background moves by (200, 120) from the
                    // low-icon background's starting position.
                    var pos = new Vector2D(_symbolSize.X*parameters.SuperStack.Position.X, _symbolSize.Y*parameters.SuperStack.Position.Y);
                    _currentWildIconBg = _wildIconBgs.FindById<SceneObject>(string.Format(BgObjectTemplate, parameters.SuperStack.IconId));
                    _wildIconBgs.RemoveChild(_currentWildIconBg);
                    _bgContainer.AddChild(_currentWildIconBg);
                    _currentWildIconBg.DrawOrder = _bgDrawOrder;
                    _currentWildIconBg.Model.Position = _bgInitPosition + pos;
                    _currentWildIconBg.PostStateMachineEvent(string.Format(BgStateTemplate, parameters.SuperStack.Size.Width, parameters.SuperStack.Size.Height));
                }
            }
            else
            {
                base.PlaceBackground(parameters);
            }
        }

        protected override void RemoveBackground(BigVideoParameters parameters)
        {
            if (_wildIcons.Contains(parameters.SuperStack.IconId) && _currentWildIconBg != null)
            {
                _bgContainer.RemoveChild(_currentWildIconBg);
                _wildIconBgs.AddChild(_currentWildIconBg);
                _currentWildIconBg = null;
            }     
            
            base.RemoveBackground(parameters);
        }
    }
}
