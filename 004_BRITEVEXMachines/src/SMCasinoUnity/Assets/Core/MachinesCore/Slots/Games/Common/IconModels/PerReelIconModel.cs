/*
 * Icon model that can supply a different node for an icon index on particular reels. The
 * constructor builds separate static and animated lists of PerReelIcon entries, formatting each
 * pattern with a reel index and looking the node up in the icons scene. GetIconInternal checks
 * these per-reel entries first and falls back to the shared icon tables.
 */
using System.Collections.Generic;
using ReelsEngine;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels {
  public class PerReelIconModel : AbstractIconModel {
    private const int IconsCount = 33;
    private readonly List<PerReelIcon> _iconsStatic;
    private readonly List<PerReelIcon> _iconsAnim;
    private readonly AbstractNode _iconsSceneObject;

    internal PerReelIconModel(AbstractNode icons, AbstractNode soundsScene, IIconNameConvention nameConvention, string[] animationNames, params PerReelIconParam[] perReelIcons)
      : base(icons, soundsScene, nameConvention, animationNames, IconsCount) {
      _iconsSceneObject = icons;
      _iconsStatic = new List<PerReelIcon>(perReelIcons.Length);
      _iconsAnim = new List<PerReelIcon>(perReelIcons.Length);
      // An entry is built only for patterns that are set, so a parameter can yield a static entry,
      // an animated entry, both or neither. animationNames must hold at least one name.
      for (int i = 0; i < perReelIcons.Length; i++) {
        if (!string.IsNullOrEmpty(perReelIcons[i].IconStaticPattern)) {
          var perReelIcon = CreatePerReelIcon(perReelIcons[i], animationNames[0]);
          _iconsStatic.Add(perReelIcon);
        }

        if (!string.IsNullOrEmpty(perReelIcons[i].IconAnimPattern)) {
          var perReelIcon = CreatePerReelIcon(perReelIcons[i], animationNames[0], true);
          _iconsAnim.Add(perReelIcon);
        }
      }
    }

    private PerReelIcon CreatePerReelIcon(PerReelIconParam perReelIconParam, string animationName, bool animated = false)
    {
      var icon = new PerReelIcon {
        IconIndex = perReelIconParam.IconIndex
      };

      for (var j = 0; j < perReelIconParam.Reels.Length; j++) {
        var reelIndex = perReelIconParam.Reels[j];
        // The reel index fills the {0} placeholder, so X_{0} on reel 2 looks up X_2. Reels whose
        // node is not found are left out of the map.
        var node = _iconsSceneObject.FindById<ControlNode>(string.Format(animated ? perReelIconParam.IconAnimPattern : perReelIconParam.IconStaticPattern, reelIndex));
        if (node != null) {
          icon.Reels[reelIndex] = animated ? WrapIcon(node, animationName) : WrapIcon(node);
        }
      }

      return icon;
    }

    protected override AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated) {
      var perReelIcon = GetPerReelIcon(iconIndex, reelIndex, animated);
      if (perReelIcon != null) {
        return perReelIcon;
      }

      // An animated request with no animated icon falls back to the static table. Null is returned
      // when neither table has the index.
      AbstractNode node;
      if (animated && AnimIcons.TryGetValue(iconIndex, out node)) {
        return node;
      }

      StaticIcons.TryGetValue(iconIndex, out node);
      return node;
    }

    protected AbstractNode GetPerReelIcon(int iconIndex, int reelIndex, bool animated)
    {
      if (!animated) {
        return GetPerReelStaticIcon(iconIndex, reelIndex);
      }

      return GetPerReelAnimIcon(iconIndex, reelIndex);
    }

    private AbstractNode GetPerReelAnimIcon(int iconIndex, int reelIndex)
    {
      AbstractNode node = null;
      // The first entry with this icon index that covers the reel wins, so later entries for the
      // same index and reel are never reached.
      for (var i = 0; i < _iconsAnim.Count; i++) {
        if (_iconsAnim[i].IconIndex == iconIndex && _iconsAnim[i].Reels.ContainsKey(reelIndex)) {
          node = _iconsAnim[i].Reels[reelIndex];
          break;
        }
      }
      return node;
    }

    private AbstractNode GetPerReelStaticIcon(int iconIndex, int reelIndex)
    {
      AbstractNode node = null;
      for (var i = 0; i < _iconsStatic.Count; i++) {
        if (_iconsStatic[i].IconIndex == iconIndex && _iconsStatic[i].Reels.ContainsKey(reelIndex)) {
          node = _iconsStatic[i].Reels[reelIndex];
          break;
        }
      }
      return node;
    }

    protected override SoundPlayerNode GetIconSoundInternal(int iconIndex) {
      SoundPlayerNode node;
      Sounds.TryGetValue(iconIndex, out node);
      return node;
    }

    /// <summary>
    /// Maps reel indexes to the wrapped node used for IconIndex on that reel.
    /// </summary>
    protected class PerReelIcon
    {
      public int IconIndex;
      public readonly Dictionary<int, AbstractNode> Reels;


      public PerReelIcon()
      {
        Reels = new Dictionary<int, AbstractNode>();
      }
    }
  }
}
