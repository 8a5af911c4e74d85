/*
 * Configures the reels action data builder for icon replacement. On initialize it gives that
 * builder the engine switcher and a ComplexIconReplacer built from Replacers. InitData fills
 * Replacers from an optional "replacers" list, mapping each entry by its "name" to a replacer
 * type. Replacers is read when OnInitialize runs, so parsed entries take effect only if InitData
 * ran before it.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions
{
	using System.Collections.Generic;
	using System.Linq;
	using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
	using DefaultBehavior;
	using JetBrains.Annotations;
	using Evtero.Ext;
	using SlotEngine;
	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Components.MultiEngine;
	using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
	using Core.Debug.Logs;

	public class StopIconsAnimationReplacerComponent : SlotComponentBase
	{
		#region Fields

		private readonly ReelsActionDataBuilderComponent _reelsActionDataBuilderComponent;
		private readonly IMultiEngineSwitcher _multiEngineSwitcher;

		/// <summary>
		/// Defaults to an empty array rather than null, so the complex replacer can always be
		/// built.
		/// </summary>
		[NotNull]
		public IIconReplacer[] Replacers = Core.Utils.Array<IIconReplacer>.Empty;

		#endregion

		#region Init

		public StopIconsAnimationReplacerComponent(ReelsActionDataBuilderComponent reelsActionDataBuilderComponent, IMultiEngineSwitcher multiEngineSwitcher)
		{
			_reelsActionDataBuilderComponent = reelsActionDataBuilderComponent;
			_multiEngineSwitcher = multiEngineSwitcher;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_reelsActionDataBuilderComponent.EngineSwitcher = _multiEngineSwitcher;
			_reelsActionDataBuilderComponent.StopIconsReplacer = new ComplexIconReplacer(Replacers);
		}

		public override void InitData(Dictionary<string, object> data)
		{
			// Without a "replacers" key the current array is kept unchanged.
			if (data.ContainsKey("replacers"))
			{
				Replacers = ((List<Dictionary<string, object>>)SlotEngineExt.ParseJArray(data["replacers"])).Select(GetReplacer).ToArray();
			}
		}

		private IIconReplacer GetReplacer(Dictionary<string, object> data)
		{
			// The name is matched against the replacer class names; the border replacers also get
			// the whole entry as their settings.
			switch (SlotEngineExt.Str(data["name"]))
			{
				case nameof(FromIconReplacementFeatureReplacer):
					return new FromIconReplacementFeatureReplacer();

				case nameof(BorderIconReplacer):
					return new BorderIconReplacer(data);

				case nameof(WorkItBorderIconReplacer):
					return new WorkItBorderIconReplacer(data);
			}
			// Names that match no case get a StubIconReplacer instead of an exception.
			return new StubIconReplacer();
		}
		#endregion
	}
}
