/*
 * Builds this game's icon lookup. Each static icon is moved under a ReferenceModelSceneObject
 * wrapper that takes over the icon's state machine. Animated icon 0 keeps two action sets,
 * freespins and regularspins, and its empty-named and repeated actions are aliased to one of them.
 * ToFreeSpinIcons and ToDefaultIcons swap that alias and post freespins or default to every static
 * icon. Lookups first fold several icon ids onto base ids through ToDefaultIconIds, so the
 * alternate ids share the base icons' scene objects.
 */
namespace BRITEVEX.Machines.Slots.Games.Game261
{
    using Evtero;
    using Evtero.Content;
    using Evtero.Events;
    using Evtero.Scene;
    using ReelsEngine;

    public class FlamingDevilsIconModel : AbstractIconModel
    {
        private SceneObject _bonusAnimIcon = new SceneObject();

        public FlamingDevilsIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName)
            : base(icons, soundsScene, nameConvention, new[] { animationName }, 30)
        {
        }

        protected override void ProcessStatic(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            var staticIcon = icons.FindById<SceneObject>((FastString)nameConvention.GetName(index));
            if (staticIcon != null)
            {
                var wrapper = new ReferenceModelSceneObject(staticIcon.Game, null);
                var parent = staticIcon.Parent as SceneObject;
                // The icon is moved under the wrapper at the same parent. Sharing the state
                // machine means events posted to the wrapper reach the icon's own states, which
                // ToFreeSpinIcons relies on.
                parent.RemoveChild(staticIcon);
                wrapper.AddChild(staticIcon);
                wrapper.StateMachine = staticIcon.StateMachine;
                parent.AddChild(wrapper);

                StaticIcons.Add(index, wrapper);
                StaticIconsMapping.Add(index, index);
            }
        }

        protected override void ProcessAnimated(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            var animatedIcon = icons.FindById<SceneObject>((FastString)nameConvention.GetName(index, true));
            if (animatedIcon != null)
            {
                if (index == 0)
                {
                    var wrapper = new ReferenceModelSceneObject(animatedIcon.Game, null);
                    var parent = animatedIcon.Parent as SceneObject;
                    parent.RemoveChild(animatedIcon);
                    wrapper.AddChild(animatedIcon);
                    parent.AddChild(wrapper);
                    // The inner icon's state machine is cleared, so the wrapper's aliased actions,
                    // not the icon's own states, decide what this icon plays.
                    animatedIcon.StateMachine = null;

                    CollectActions(wrapper, FastString.Make("freespins"));
                    CollectActions(wrapper, FastString.Make("regularspins"));
                    // The empty-named and repeated actions start out pointing at the regular-spin
                    // set. The two public switch methods re-point them later.
                    wrapper.Actions[(FastString)""] = wrapper.Actions[FastString.Make("regularspins")];
                    wrapper.Actions[FastString.Make("repeated")] = wrapper.Actions[FastString.Make("regularspins")];

                    AnimIcons.Add(index, wrapper);
                }
                else
                {
                    // Every other animated icon goes through the base WrapIcon with the model's
                    // animation names.
                    AnimIcons.Add(index, WrapIcon(animatedIcon, animationNames, true));
                }
                AnimatedIconsMapping.Add(index, index);
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // reelIndex is not used, so an icon looks the same on every reel. An id that still has
            // no entry after folding returns null.
            iconIndex = ToDefaultIconIds(iconIndex);
            if (animated)
            {
                AnimIcons.TryGetValue(iconIndex, out var anim);
                return anim;
            }
            StaticIcons.TryGetValue(iconIndex, out var icon);
            return icon;
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            Sounds.TryGetValue(iconIndex, out var sound);
            return sound;
        }

        /// <summary>
        /// Ids with no case are returned unchanged, so for example 16 maps to 4 while 13 stays 13.
        /// </summary>
        private static int ToDefaultIconIds(int iconId)
        {
            switch (iconId)
            {
                case 12:
                    return 0;
                case 14:
                    return 1;
                case 15:
                    return 2;
                case 16:
                    return 4;
                case 17:
                    return 5;
                case 18:
                    return 6;
                case 19:
                    return 7;
                case 20:
                    return 8;
                case 21:
                    return 9;
                case 22:
                    return 10;
                case 23:
                    return 11;
                default:
                    return iconId;
            }
        }

        public void ToFreeSpinIcons()
        {
            // The field is reassigned from AnimIcons on every call, so it always refers to the
            // current wrapper for icon 0.
            AnimIcons.TryGetValue(0, out _bonusAnimIcon);
            _bonusAnimIcon.Actions[(FastString)""] = _bonusAnimIcon.Actions[FastString.Make("freespins")];
            _bonusAnimIcon.Actions[FastString.Make("repeated")] = _bonusAnimIcon.Actions[FastString.Make("freespins")];
            // Every static wrapper gets the same event, switching the whole static set together.
            foreach (var icon in StaticIcons)
            {
                icon.Value.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("freespins")));
            }
        }

        public void ToDefaultIcons()
        {
            AnimIcons.TryGetValue(0, out _bonusAnimIcon);
            _bonusAnimIcon.Actions[(FastString)""] = _bonusAnimIcon.Actions[FastString.Make("regularspins")];
            _bonusAnimIcon.Actions[FastString.Make("repeated")] = _bonusAnimIcon.Actions[FastString.Make("regularspins")];
            foreach (var icon in StaticIcons)
            {
                icon.Value.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
        }
    }
}
