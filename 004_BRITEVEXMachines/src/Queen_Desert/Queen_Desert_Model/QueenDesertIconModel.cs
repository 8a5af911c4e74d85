/*
 * Extends the default icon model so the scatter icon (index 1) on each of five reels is served
 * through wrapper scene objects. The constructor finds the animated and static scatter icons by
 * id. It moves each one into a new ReferenceModelSceneObject that takes the icon's place under the
 * original parent, and registers actions on the wrapper. GetIconInternal returns the static or
 * animated wrapper for scatter requests and defers to the base class for every other icon.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;


namespace BRITEVEX.Machines.Slots.Games.Game277
{
    public class QueenDesertIconModel : DefaultIconModel
    {
        #region Const

        private const int ReelsCount = 5;
        private const int ScatterIndex = 1;

        #endregion

        #region Fields

        /// <summary>
        /// Keyed by reel index, with entries only for reels whose icon was found. A scatter request
        /// for a reel with no entry makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<int, ReferenceModelSceneObject> _staticScatterIcons;
        private readonly Dictionary<int, ReferenceModelSceneObject> _animScatterIcons;

        #endregion

        #region Constructor

        public QueenDesertIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            //wrap scatter icon animation
            _staticScatterIcons = new Dictionary<int, ReferenceModelSceneObject>(ReelsCount);
            _animScatterIcons = new Dictionary<int, ReferenceModelSceneObject>(ReelsCount);
            for (var index = 0; index < ReelsCount; index++)
            {
                var animIcon = icons.FindById<SceneObject>(string.Format("anim_{0}_{1}", ScatterIndex, index));
                var staticIcon = icons.FindById<SceneObject>(string.Format("icon_{0}_{1}", ScatterIndex, index));
                if (animIcon != null)
                {
                    var animWrap = new ReferenceModelSceneObject(animIcon.Game, null);
                    var parent = (SceneObject)animIcon.Parent;
                    parent.RemoveChild(animIcon, ComponentRemoveMode.DontDetachActions);
                    animWrap.AddChild(animIcon);
                    parent.AddChild(animWrap);

                    // Three named animations, default, text and text_2, are made runnable from the
                    // wrapper.
                    CollectScatterActions(animIcon, animWrap, FastString.Make("default"));
                    CollectScatterActions(animIcon, animWrap, FastString.Make("text"));
                    CollectScatterActions(animIcon, animWrap, FastString.Make("text_2"));

                    _animScatterIcons[index] = animWrap;
                }

                if (staticIcon != null)
                {
                    var staticWrap = new ReferenceModelSceneObject(staticIcon.Game, null);
                    var parentStatic = (SceneObject)staticIcon.Parent;
                    parentStatic.RemoveChild(staticIcon, ComponentRemoveMode.DontDetachActions);
                    staticWrap.AddChild(staticIcon);
                    
                    // The static wrapper uses the base CollectActions with the model's animation
                    // name instead of the three scatter names.
                    CollectActions(staticWrap, animationName);

                    parentStatic.AddChild(staticWrap);

                    _staticScatterIcons[index] = staticWrap;
                }

            }
        }

        private void CollectScatterActions(SceneObject icon, ReferenceModelSceneObject wrap, FastString animName)
        {
            // One parallel action is built, replaces the icon's entry under that name, and is
            // added to the wrapper as well, so both run the same action object.
            var animActions = icon.CollectParallelAction(animName);
            icon.Actions.Remove(animName);
            icon.Actions.Add(animName, animActions);
            wrap.Actions.Add(animName, animActions);
        }

        #endregion

        #region Methods

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            if (iconIndex == ScatterIndex)
            {
                if (!animated)
                    return _staticScatterIcons[reelIndex];
                else
                    return _animScatterIcons[reelIndex];
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        #endregion
    }
}
