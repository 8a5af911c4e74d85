/*
 * Adds a paytable promotion icon to a running slot. It finds the paytable entry by name (ignoring
 * case) and maps its id to a local icon index through IconReplacementComponent, either once or
 * once per reel. It then loads the promo scene, moves its static and animated nodes into the slot
 * icon container under convention names, and moves its sound under the root scene. Finally it
 * wraps the global IconEnumerator and IconModel with Lucy decorators. Inject has to run before
 * OnStart, which rewrites matching cells of the initial view reels a single time.
 * SwitchPromoSpinedReels then rebuilds the spinning reels per response from the RANDOM_REEL_STRIPS
 * trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using Evtero;
using Evtero.Ext;
using Evtero.Models;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.Components;
using ContentSystem.Scenes;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using Core.Utils;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    internal class LucyOnReelsPromotionIconInjectComponent : SlotComponentBase
    {
        /// <summary>
        /// Returned to the caller. PromoIcon stays -1 in per-reel mode, PromoIconsPerReel stays
        /// empty in single mode, and PromoSound is null when the scene has no "sound" node.
        /// </summary>
        internal class InjectResult
        {
            public int PromoId;
            public int PromoIcon;
            public int[] PromoIconsPerReel;
            public ControlNode PromoSound;
        }

        /// <summary>
        /// Maximum number of random positions tried on one reel before that reel is left without a
        /// promo icon.
        /// </summary>
        private const int SpinedReelsInjectionAttempts = 10;
        private const string PromoSoundName = "sound";
        private const string ReelStripsTriggerName = "RANDOM_REEL_STRIPS";
        
        private const string PerReelPromotionIconStaticTemplate = "icon_{0}_{1}_{2}";
        private const string PerReelPromotionIconAnimTemplate = "anim_{0}_{1}_{2}";

        private const string PromotionIconStaticTemplate = "icon_{0}_{1}";
        private const string PromotionIconAnimTemplate = "anim_{0}_{1}";
        private const string PromotionIconSizeTemplate = "size_{0}_{1}";

        private readonly Game _game;
        private readonly IconModelComponent _iconModelComponent;
        private readonly IconReplacementComponent _iconReplacement;
        private readonly DefaultIconNameConvention _iconNameConvention;
        private readonly SceneFactory _sceneFactory;
        
        private AbstractNode _promoScene;
        private ControlNode _sound;

        /// <summary>
        /// -1 means no paytable match has been found yet. InjectToInitialReels compares view cells
        /// against this value.
        /// </summary>
        private int _promoId = -1;
        private int _promoIcon = -1;
        /// <summary>
        /// Stays empty unless Inject runs in per-reel mode, where it gets one mapped index per
        /// column.
        /// </summary>
        private int[] _promoIconsPerReel = Array<int>.Empty;

        private bool _perReelIcons;
        private bool _injectedOnStart;
        /// <summary>
        /// Positions with a value above zero are overwritten in the first spinning reel. A null
        /// mask disables that step.
        /// </summary>
        private int[] _iconMask;

        public LucyOnReelsPromotionIconInjectComponent(Game game, IconModelComponent iconModelComponent, SceneFactory sceneFactory, IconReplacementComponent iconReplacement)
        {
            this._game = game;
            this._iconModelComponent = iconModelComponent;
            this._sceneFactory = sceneFactory;
            this._iconReplacement = iconReplacement;
            _iconNameConvention = new DefaultIconNameConvention("icon_", "anim_");
        }

        /// <summary>
        /// Returns null when there is no paytable or no entry with this name; null items and null
        /// names are skipped. In per-reel mode with 5 columns, Replace is called five times with
        /// the reel index. Otherwise it is called once and the result is stored in _promoIcon.
        /// </summary>
        public InjectResult Inject(string promotionIconName, string promotionIconObjectPath, int[] iconMask = null,
            bool fakeReelsFromFeature = false, bool perReelIcons = false, bool optimize = false)
        {
            if (StartGameResponse.PayTable != null)
            {
                var payTableItem = StartGameResponse.PayTable.FirstOrDefault(
                    i => i != null && i.name != null && i.name.Equals(promotionIconName, StringComparison.OrdinalIgnoreCase));

                if (payTableItem != null)
                {
                    _iconMask = iconMask;
                    _promoId = payTableItem.id;
                    _perReelIcons = perReelIcons;

                    if (perReelIcons)
                    {
                        _promoIconsPerReel = new int[Params.SlotColumns];
                        for (int j = 0; j < Params.SlotColumns; j++)
                        {
                            _promoIconsPerReel[j] = _iconReplacement.Replace(payTableItem.id, j);
                        }
                    }
                    else
                    {
                        _promoIcon = _iconReplacement.Replace(payTableItem.id);
                    }

                    return Inject(promotionIconObjectPath, fakeReelsFromFeature, perReelIcons, optimize);
                }
            }
            return null;
        }

        /// <summary>
        /// The flag makes the rewrite of the initial reels happen once, even if the component is
        /// started again.
        /// </summary>
        protected override void OnStart()
        {
            if (!_injectedOnStart)
            {
                _injectedOnStart = true;
                this.InjectToInitialReels(_perReelIcons);
            }
        }

        protected override void OnDispose()
        {
            _promoScene.DisposeIfNotNull();
        }



        private InjectResult Inject(string promotionIconObjectPath, bool fakeReelsFromFeature, bool perReelIcons, bool optimize = false)
        {
            // For example, the path "x/y" becomes "x/y/scene.object".
            string scenePath = string.Format("{0}/{1}", promotionIconObjectPath, "scene.object");
            // Only a MultiPathSceneFactory can load the promo scene, so any other factory throws
            // here.
            var sceneFactory = (_sceneFactory as MultiPathSceneFactory);
            if (sceneFactory == null)
            {
                throw new Exception("MultiPathSceneFactory is null");
            }

            var promoScene = sceneFactory.Create<AbstractNode>(scenePath, false);
            _promoScene = promoScene;

            _iconModelComponent.SetIconsAndSoundsHack();

            if (perReelIcons)
            {
                // Optimize mode collects the per-reel animated nodes together and passes them to
                // RemoveDuplicatedDecoders before they are moved out of the promo scene.
                if (optimize)
                {
                    var nodes = new AbstractNode[Params.SlotColumns];
                    for (int i = 0; i < Params.SlotColumns; i++)
                    {
                        nodes[i] = promoScene.FindById(string.Format(PerReelPromotionIconAnimTemplate, 1, 1, i));
                    }
                    nodes.RemoveDuplicatedDecoders(null);
                }

                // Each reel moves its own icon_1_1_i and anim_1_1_i nodes under its mapped index.
                // All reels share the size_1_1 node for scaling.
                for (int i = 0; i < Params.SlotColumns; i++)
                {
                    InjectPromoToIcons(GameEnvironment.Icons, promoScene, _iconNameConvention, _promoIconsPerReel[i],
                        string.Format(PerReelPromotionIconStaticTemplate, 1, 1, i),
                        string.Format(PerReelPromotionIconAnimTemplate, 1, 1, i),
                        string.Format(PromotionIconSizeTemplate, 1, 1));
                }
            }
            else
            {
                InjectPromoToIcons(GameEnvironment.Icons, promoScene, _iconNameConvention, _promoIcon,
                    string.Format(PromotionIconStaticTemplate, 1, 1),
                    string.Format(PromotionIconAnimTemplate, 1, 1),
                    string.Format(PromotionIconSizeTemplate, 1, 1));
            }

            InjectSoundToSlot(promoScene);

            // Skipped when the reels come from a feature, as well as when no mask was supplied.
            if (!fakeReelsFromFeature && _iconMask != null)
            {
                InjectPromoToSpinedReels(_promoIcon);
            }

            // Picks a one-element array in single mode, where _promoIcon is 0 or more, and the
            // per-reel array otherwise. Both decorators receive this same set.
            var promoIcons = _promoIcon >= 0 ? new[] { _promoIcon } : _promoIconsPerReel;

            InjectIconEnumerator(promoIcons);
            InjectIconModel(promoIcons);

            return new InjectResult
            {
                PromoId = _promoId,
                PromoIcon = _promoIcon,
                PromoSound = _sound,
                PromoIconsPerReel = _promoIconsPerReel
            };
        }

        /// <summary>
        /// Every view cell holding the raw paytable id gets its stopped entity redrawn with the
        /// mapped index. For example, if reel 2, row 1 holds the id in per-reel mode, entity (2,1)
        /// gets _promoIconsPerReel[2].
        /// </summary>
        private void InjectToInitialReels(bool perReelIcons)
        {
            for (int i = 0; i < StartGameResponse.ViewReels.Count; i++)
            {
                var reel = StartGameResponse.ViewReels[i];
                for (int j = 0; j < reel.Count; j++)
                {
                    if (reel[j] == _promoId)
                    {
                        GameEnvironment.ReelEngine.GetStopedEntity(i, j).TrySetEntityIndex(
                            GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex),
                            perReelIcons ? _promoIconsPerReel[i] : _promoIcon);
                    }
                }
            }
        }

        /// <summary>
        /// Scales both nodes so that the size node covers the slot_start bounds, using the larger
        /// ratio. For example, slot_start 200x150 against size 100x100 gives xScale 2 and yScale
        /// 1.5, so the scale is 2. A zero slot_start rect skips scaling. The nodes are then renamed
        /// through the convention and moved under the slot icons.
        /// </summary>
        private void InjectPromoToIcons(ContainerNode slotIcons, AbstractNode promoScene, IIconNameConvention convention, int promoIconIndex,
            string staticName, string animName, string sizeName)
        {
            var staticIcon = promoScene.FindById(staticName);
            var animatedIcon = promoScene.FindById(animName);
            var promoSize = promoScene.FindById(sizeName);
            var slotStartNode = GameEnvironment.RootScene.FindById("slot_start");

            if (!slotStartNode.BoundingRect.IsZero)
            {
                var xScale = (float)slotStartNode.BoundingRect.Width / (float)promoSize.BoundingRect.Width;
                var yScale = (float)slotStartNode.BoundingRect.Height / (float)promoSize.BoundingRect.Height;
                var scale = xScale > yScale ? xScale : yScale;

                var staticTransform = staticIcon.TransformModel;
                var animatedTransform = animatedIcon.TransformModel;

                var sc = new Vector2D(scale, scale);
                staticTransform.Scale = sc;
                animatedTransform.Scale = sc;
            }

            staticIcon.Id = convention.GetName(promoIconIndex, animated: false);
            animatedIcon.Id = convention.GetName(promoIconIndex, animated: true);

            staticIcon.Parent.RemoveChild(staticIcon);
            animatedIcon.Parent.RemoveChild(animatedIcon);

            slotIcons.AddChild(staticIcon);
            slotIcons.AddChild(animatedIcon);
        }

        /// <summary>
        /// Only the first spinning reel list is changed. The loop stops at the shorter of the mask
        /// and that list.
        /// </summary>
        private void InjectPromoToSpinedReels(int promoIcon)
        {
            if (_iconMask != null &&
               StartGameResponse.SpinedReels != null && StartGameResponse.SpinedReels.Count > 0)
            {
                var spinReel = StartGameResponse.SpinedReels[0];
                for (int j = 0; j < _iconMask.Length && j < spinReel.Count; j++)
                {
                    if (_iconMask[j] > 0)
                        spinReel[j] = _perReelIcons ? _promoIconsPerReel[j] : promoIcon;
                }
            }
        }

        /// <summary>
        /// Called with a spin response. Reels whose trigger strip contains payTableIcon are rebuilt
        /// from the static config with promo icons inserted, flattened through
        /// ReelsProbe.ToLineReel and set on the icon enumerator. If no reel qualifies, the
        /// enumerator is left untouched.
        /// </summary>
        public void SwitchPromoSpinedReels(SpinResponseEx response, int payTableIcon, int[] promoIconsPerReel)
        {
            var promoReels = GetPromoReels(response, payTableIcon);
            if (promoReels.Length > 0)
            {
                var newSpinedReels = ReelsProbe.ToLineReel(GetPromoSpinedReelsFromConfig(GameEnvironment.GameConfig.StaticConfig.SpinedReels,
                    promoReels, promoIconsPerReel));

                GameEnvironment.IconEnumerator.SetSpinedReels(newSpinedReels);
            }
        }

        /// <summary>
        /// Each config reel is copied, so the static config is never modified. On a promo reel, up
        /// to 10 random positions are tried; Random.Next excludes its upper bound, so the first and
        /// last positions are never picked. A position is used only when IsSingleIcon accepts it,
        /// and after 10 failures the reel stays as in the config.
        /// </summary>
        private List<List<int>> GetPromoSpinedReelsFromConfig(int[][] reelsArray, int[] promoReels, int[] promoIconsPerReel)
        {
            var promoSpinedReels = new List<List<int>>();

            for (int i = 0; i < reelsArray.Length; i++)
            {
                var spinedReel = reelsArray[i];
                var reel = new int[spinedReel.Length];
                Array.Copy(spinedReel, reel, spinedReel.Length);

                if (Array.IndexOf(promoReels, i) >= 0)
                {
                    int injAttempts = SpinedReelsInjectionAttempts;
                    bool injected = false;
                    do
                    {
                        var icon = _game.Random.Next(1, reel.Length - 1);
                        if (reel.IsSingleIcon(icon))
                        {
                            reel[icon] = promoIconsPerReel[i];
                            injected = true;
                        }
                        else
                        {
                            injAttempts--;
                        }
                    } while (!injected && injAttempts > 0);
                }

                promoSpinedReels.Add(reel.ToList());
            }

            return promoSpinedReels;
        }

        /// <summary>
        /// The trigger type is matched ignoring case. For example, a strip of [[3,7],[9],[7,1]]
        /// with payTableIcon 7 gives reels [0,2]. A missing trigger or a null strip gives an empty
        /// array.
        /// </summary>
        private static int[] GetPromoReels(SpinResponseEx response, int payTableIcon)
        {
            var promoReels = new List<int>();
            NreReelStripMessage msg;
            if (response.TryGetFirstFeatureTriggerValue(t => t.TriggerType.Equals(ReelStripsTriggerName, StringComparison.OrdinalIgnoreCase), out msg)
                && msg.reelStrip != null)
            {
                for (int i = 0; i < msg.reelStrip.Length; i++)
                {
                    if (Array.IndexOf(msg.reelStrip[i], payTableIcon) >= 0)
                    {
                        promoReels.Add(i);
                    }
                }
            }
            return promoReels.ToArray();
        }

        /// <summary>
        /// The sound node is optional. When found, it is moved under the root scene and also
        /// returned through InjectResult.
        /// </summary>
        private void InjectSoundToSlot(AbstractNode promoScene)
        {
            _sound = promoScene.FindById<ControlNode>(PromoSoundName);
            if (_sound == null)
            {
                return;
            }

            _sound.Parent.RemoveChild(_sound);
            GameEnvironment.RootScene.AddChild(_sound);
        }

        /// <summary>
        /// Wraps whatever enumerator is current, so each successful Inject call adds another
        /// decorator layer.
        /// </summary>
        private void InjectIconEnumerator(int[] promoIconsPerReel)
        {
            GameEnvironment.IconEnumerator = new LucyOnReelsPromotionIconEnumerator(GameEnvironment.IconEnumerator,
                GameEnvironment.SlotState, StartGameResponse, Params, promoIconsPerReel);
        }

        /// <summary>
        /// Wraps the current icon model with an empty animation name, reading the promo nodes from
        /// the slot icon container they were just moved into.
        /// </summary>
        private void InjectIconModel(int[] promoIconsPerReel)
        {
            GameEnvironment.IconModel = new LucyOnReelsPromotionIconModel(GameEnvironment.IconModel, GameEnvironment.Icons,
                _iconNameConvention, string.Empty, promoIconsPerReel);
        }
    }
}
