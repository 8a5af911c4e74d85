/*
 * Builds Game308 win-line animation plans on top of the double-icon builder. Before the regular,
 * free-spin and auto-spin line animations, it asks a super-stack detector for a stacked block.
 * When the detector finds one, it first plays the big video together with the other stack icons'
 * animations and the icon sound, then stops them. It also adds middle lines through doubled icons
 * on excluded lines; a wild counts as doubled unless every icon on the line is low or wild.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Graphics;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game308;
using BRITEVEX.Machines.Slots.Info;
using ActionPlans = ReelsEngine.BaseGame.ActionPlans;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
  internal class JaguarQueensActionPlanBuilder : DoubleIconsActionPlanBuilder
  {
    private readonly IReelAnimationActivator _bigVideoActivator;
    private readonly SuperStackDetector _stackDetector;
    private readonly IIconModel _iconModel;
    /// <summary>
    /// Draw ids treated as low icons. JaguarQueensNInRowPopupComponent holds the same list, so the
    /// two classes agree only while both lists are edited together.
    /// </summary>
    private readonly IList<int> _lowIcons = new[] {7, 8, 9, 10, 11, 12};

    public JaguarQueensActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
      FastString animationName, IReelAnimationActivator anticipatorActivator,
      IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons,
      List<int> scatterIcons, IWildEnumerator wildEnumerator, IList<int> doubleIcons,
      IReelAnimationActivator bigVideoActivator, SlotParams slotParams, IIconModel iconModel)
      : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
        wildIcons, scatterIcons, wildEnumerator, doubleIcons)
    {
      _bigVideoActivator = bigVideoActivator;
      _iconModel = iconModel;
      // The detector receives a 3 by 3 block size, the grid as columns by rows, and the wild ids,
      // double ids and id offset from the slot parameters.
      _stackDetector = new DoubleIconsSuperStackDetector(new Size(3, 3),
        new Size(slotParams.SlotColumns, slotParams.SlotRows),
        slotParams.WildIcons, slotParams.DoubleIcons, slotParams.DubleIdOffset);
    }

    protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine,
      List<List<int>> viewReels,
      int wildIconIndex = -1)
    {
      AnimationLinesDataItem dataItem = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);
      // Middle lines go at the front of the batch, ahead of the lines the base builder produced.
      dataItem.LinesBatch.InsertRange(0, CreateMiddleLines(winLine, viewReels));
      return dataItem;
    }

    public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels,
      ISpinConfig config, IReelSoundModel sounds)
    {
      SuperStackDescription superStack = _stackDetector.GetSuperStack(viewReels, winLines);
      if (!superStack.IsValid)
      {
        return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
      }
      // In the regular game the start-spin sound is stopped first, and the whole super-stack
      // sequence finishes before the base line animation starts.
      return new SequenceAction(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
        GetSuperStackAction(superStack),
        base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
    }

    public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels,
      ISpinConfig config, IReelSoundModel sounds)
    {
      SuperStackDescription superStack = _stackDetector.GetSuperStack(viewReels, winLines);
      if (!superStack.IsValid)
      {
        return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
      }
      return new SequenceAction(GetSuperStackAction(superStack),
        base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
    }

    public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels,
      ISpinConfig config, IReelSoundModel sounds)
    {
      SuperStackDescription superStack = _stackDetector.GetSuperStack(viewReels, winLines);
      if (!superStack.IsValid)
      {
        return base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
      }
      return new SequenceAction(GetSuperStackAction(superStack),
        base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
    }

    protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config,
      IReelSoundModel sounds)
    {
      return RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration,
        config.BlinkIterations, sounds, WildIcons, true);
    }

    protected override IEnumerable<ColoringLine> CreateMiddleLines(Line winLine, IReadOnlyList<List<int>> viewReels)
    {
      var result = new List<ColoringLine>();
      int lineIndex = winLine.LineIndex - 1;
      Color color = lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
      float width = lineModel.GetLine(lineIndex).Line.Width;

      var winLineIcons = winLine.IconsIndexes.Select(index =>
        new {Index = index, DrawIdx = viewReels[index % reelCount][index / reelCount]}).ToList();

      // True when every icon on the line is a wild or a low icon; IsDoubled uses this to decide
      // whether wilds count as doubled.
      bool isAllIconsIslow = winLineIcons.All(i => WildIcons.Contains(i.DrawIdx) || _lowIcons.Contains(i.DrawIdx));

      foreach (var icon in winLineIcons)
      {
        // Only doubled icons get a middle line, drawn through the icon's bounds in the line's
        // colour and width.
        if (IsDoubled(icon.DrawIdx, isAllIconsIslow))
        {
          result.Add(new ColoringLine(color,
            new Polyline(AddMiddleLine(lineModel.GetSymbolBoundLineData(icon.Index)), width, false)));
        }
      }

      return result;
    }

    protected bool IsDoubled(int drawIdx, bool isAllIconsIslow)
    {
      // Non-wild ids follow the base rule. A wild is doubled only on a line that also holds at
      // least one icon outside the wild and low sets.
      if (!WildIcons.Contains(drawIdx))
      {
        return base.IsDoubled(drawIdx);
      }
      return !isAllIconsIslow;
    }

    private AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
    {
      var parallelActions = new List<AbstractIntervalAction>();
      int iconDrawIdWithOffset = superStack.IconId;
      // An empty action lasting the video's enter animation carries the video's length into the
      // parallel start phase.
      parallelActions.Add(new EmptyAction().WithDuration(
        _bigVideoActivator.AnimationDuration(new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width,
          iconDrawIdWithOffset, 0))));

      var stopActions = new List<AbstractIntervalAction>();
      stopActions.Add(
        new FuncAction(
          () => _bigVideoActivator.Stop(new ReelActivatorParameters(superStack.Position.X,
            superStack.Size.Width,
            iconDrawIdWithOffset, 0)), true));
      // The stack's other icons loop their "repeated" animation during the video and are stopped
      // in the stop phase.
      foreach (IconInfo info in superStack.AdditionalIcons)
      {
        parallelActions.Add(
          ActionPlans.Line.StartAnimationOnIcon(engine, info.ReelId, info.RowId, "repeated"));
        stopActions.Add(ActionPlans.Line.StopAnimationOnIcon(engine, info.ReelId, info.RowId, "repeated"));
      }
      parallelActions.Add(ActionPlans.Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));
      stopActions.Add(ActionPlans.Sounds.Stop(_iconModel.GetIconSound(superStack.IconId)));

      var startAction = new ParallelAction(parallelActions);
      // The video itself starts from the start group's Beginning event, using the same parameters
      // whose duration was read above.
      startAction.Beginning +=
        () =>
          _bigVideoActivator.Start(new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width,
            iconDrawIdWithOffset, 0));
      var stopAction = new ParallelAction(stopActions);
      return new SequenceAction(startAction, stopAction);
    }
  }
}
