/*
 * Decorates an IIconModel so that the given promo icon indices draw nodes found by name convention
 * in the icon container. All other indices, icon counts, sounds and mappings come from the wrapped
 * model. The nodes are looked up and wrapped once, in the constructor.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels
{
    public partial class LucyOnReelsPromotionIconModel : IconModelBase, IIconModel
    {
        private readonly IIconModel _currentModel;
        private readonly int[] _promoIcons;
        private readonly Dictionary<int, AbstractNode> _staticIcons;
        private readonly Dictionary<int, AbstractNode> _animIcons;

        public LucyOnReelsPromotionIconModel(IIconModel currentModel, AbstractNode icons, IIconNameConvention nameConvention,
            string animationName, params int[] promoIcons)
        {
            _promoIcons = promoIcons;
            _currentModel = currentModel;

            _staticIcons = new Dictionary<int, AbstractNode>();
            _animIcons = new Dictionary<int, AbstractNode>();

            // A promo index without a static or animated node in the container simply gets no
            // entry in that dictionary.
            foreach (var promoIcon in promoIcons)
            {
                var staticScene = icons.FindById(nameConvention.GetName(promoIcon, animated: false));
                if (staticScene != null)
                {
                    _staticIcons[promoIcon] = WrapIcon((ContainerNode)staticScene);
                }

                var animScene = icons.FindById(nameConvention.GetName(promoIcon, animated: true));
                if (animScene != null)
                {
                    _animIcons[promoIcon] = WrapIcon(animScene, animationName);
                }
            }
        }

        /// <summary>
        /// Unlike the fast cash model, this keeps the wrapped model's icon count unchanged.
        /// </summary>
        public int IconCount(int reelIndex)
        {
            return _currentModel.IconCount(reelIndex);
        }

        /// <summary>
        /// For a promo index whose node was missing, TryGetValue leaves icon as null, and null is
        /// returned.
        /// </summary>
        public AbstractNode Icon(int reelIndex, int iconIndex, bool animated)
        {
            if (System.Array.IndexOf(_promoIcons, iconIndex) < 0)
            {
                return SceneObjectNode.AsNode(_currentModel.Icon(reelIndex, iconIndex, animated));
            }
            else
            {
                AbstractNode icon;
                if (animated)
                {
                    _animIcons.TryGetValue(iconIndex, out icon);
                }
                else
                {
                    _staticIcons.TryGetValue(iconIndex, out icon);
                }
                return icon;
            }
        }

        public SoundPlayerNode GetIconSound(int iconIndex)
        {
            return _currentModel.GetIconSound(iconIndex);
        }

        public Dictionary<int, int> StaticIconsMapping { get { return _currentModel.StaticIconsMapping; } }
        public Dictionary<int, int> AnimatedIconsMapping { get { return _currentModel.AnimatedIconsMapping; } }
        public Dictionary<int, int> SoundsMapping { get { return _currentModel.SoundsMapping; } }
    }
}
