/*
 * Icon model that registers static, animated and sound nodes for a list of symbols, keyed by each
 * symbol's ComplexIndex. Node ids combine the name convention's name for the symbol's Index with
 * its Height and Width. Stack symbols are skipped. Lookups first try the requested index directly.
 * If nothing is registered there, they translate the index through the first symbol with that
 * Index to its ComplexIndex.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels {
  public class SymbolIconModel : AbstractIconModel
  {
    public readonly IReadOnlyCollection<Symbol> Symbols;
    /// <summary>
    /// Hides the base member of the same name. For example, name A with height 2 and width 1 gives
    /// A_2_1.
    /// </summary>
    private new const string SymbolNameFormat = "{0}_{1}_{2}";

    /// <summary>
    /// Uses 30 as the icon count.
    /// </summary>
    public SymbolIconModel(AbstractNode iconsScene, AbstractNode soundsScene, IIconNameConvention nameConvention, List<Symbol> superSymbols, params string[] animationNames) : this(iconsScene, soundsScene, 30, nameConvention, superSymbols, animationNames) {}
    public SymbolIconModel(AbstractNode iconsScene, AbstractNode soundsScene, int iconsCount, IIconNameConvention nameConvention, List<Symbol> superSymbols, params string[] animationNames) 
      : base(iconsScene, soundsScene, nameConvention, animationNames, iconsCount)
    {
      // A null list is treated as empty in this constructor.
      Symbols = new ReadOnlyCollection<Symbol>(superSymbols??new List<Symbol>(0));
      CollectSymbols(iconsScene, soundsScene, nameConvention, animationNames);
    }

    public SymbolIconModel(AbstractNode iconsScene, AbstractNode soundsScene, int iconsCount, IIconNameConvention nameConvention, List<Symbol> superSymbols, string[] animationNames, int startIndex) 
      : base(iconsScene, soundsScene, nameConvention, animationNames, iconsCount, startIndex)
    {
      Symbols = new ReadOnlyCollection<Symbol>(superSymbols);
      CollectSymbols(iconsScene, soundsScene, nameConvention, animationNames);
    }

    private void CollectSymbols(AbstractNode icons, AbstractNode soundsScene, IIconNameConvention nameConvention, string[] animationNames)
    {
      foreach (var symbol in Symbols)
      {
        if (symbol is Stack)
        {
          continue;
        }

        var staticId = GetStaticSymbolName(symbol, nameConvention);
        var animatedId = GetAnimatedSymbolName(symbol, nameConvention);
        var sound = GetSymbolSoundName(symbol, nameConvention);

        CreateSymbol(symbol, icons, staticId, animatedId, animationNames);
        CreateSymbolSound(symbol, soundsScene, sound);
      }
    }

    protected virtual string GetStaticSymbolName(Symbol symbol, IIconNameConvention nameConvention)
    {
      return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index), symbol.Height, symbol.Width);
    }

    protected virtual string GetAnimatedSymbolName(Symbol symbol, IIconNameConvention nameConvention)
    {
      return string.Format(SymbolNameFormat, nameConvention.GetName(symbol.Index, true), symbol.Height, symbol.Width);
    }

    protected virtual string GetSymbolSoundName(Symbol symbol, IIconNameConvention nameConvention)
    {
      return string.Format(SymbolNameFormat, nameConvention.GetSoundName(symbol.Index), symbol.Height, symbol.Width);
    }

    protected virtual void CreateSymbol(Symbol symbol, AbstractNode icons, string staticId, string animatedId, string[] animationNames)
    {
      var complexIndex = symbol.ComplexIndex;
      var staticIconAbstractNode = icons.FindById(staticId);
      var animatedIconAbstractNode = icons.FindById(animatedId);

      if (staticIconAbstractNode != null)
      {
        // The found node is cast to ContainerNode, so a static id that matches another kind of
        // node throws InvalidCastException.
        ReferenceNode staticIcon = WrapIcon((ContainerNode)staticIconAbstractNode);
        // Only the first symbol registered for a ComplexIndex keeps its static icon; animated
        // icons below follow the same rule.
        if (!StaticIcons.ContainsKey(complexIndex))
        {
          StaticIcons.Add(complexIndex, staticIcon);
        } 
      }

      if (animatedIconAbstractNode != null && !AnimIcons.ContainsKey(complexIndex))
      {
        ReferenceNode animatedIcon = WrapIcon(animatedIconAbstractNode, animationNames);
        AnimIcons.Add(complexIndex, animatedIcon);
      }
    }

    protected virtual void CreateSymbolSound(Symbol symbol, AbstractNode soundsScene, string soundId)
    {
      var soundNode = GetSound(soundsScene.FindById(soundId));
      if (soundNode != null)
      {
        Sounds.Add(symbol.ComplexIndex, soundNode);
      }
    }

    /// <summary>
    /// reelIndex is not used. For example, if nothing is stored under 5 but a symbol with Index 5
    /// has ComplexIndex 105, the node stored under 105 is returned. There is no fallback from
    /// animated to static.
    /// </summary>
    protected override AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated)
    {
      var icon = GetIcon(iconIndex, animated);
      if (icon != null)
      {
        return icon;
      }

      var symbolIndex = GetSymbolIndex(iconIndex);
      return symbolIndex >= 0 ? GetIcon(symbolIndex, animated) : null;
    }

    protected override SoundPlayerNode GetIconSoundInternal(int iconIndex)
    {
      SoundPlayerNode node;
      Sounds.TryGetValue(iconIndex, out node);
      return node;
    }

    private AbstractNode GetIcon(int iconIndex, bool animated)
    {
      AbstractNode node;
      if (animated)
      {
        AnimIcons.TryGetValue(iconIndex, out node);
      }
      else
      {
        StaticIcons.TryGetValue(iconIndex, out node);
      }

      return node;
    }

    /// <summary>
    /// Returns -1 when no symbol has that Index, and GetIconInternal turns that into null.
    /// </summary>
    protected int GetSymbolIndex(int iconIndex)
    {
      var symbol = Symbols.FirstOrDefault(symbol1 => symbol1.Index == iconIndex);
      return symbol != null ? symbol.ComplexIndex : -1;
    }
  }
}
