/*
 * Presents a lines block whose count is fixed: it builds the bottom panel item from the buttons
 * block and marks lines as supported on the bet manager.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using XLog;


namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
		internal class FixedLinesPresenter : IBottomPanelButtonsPresenter
		{
				public FixedLinesPresenter(BottomPanelItemFactory factory, ILinesChangerButtonsBlock buttonsBlock, BetManager betManager, BottomPanelSounds bottomPanelSounds)
				{
						Item = factory.Create(buttonsBlock);
						// The bitwise OR adds the Lines flag and keeps any features already set.
						betManager.SupportedFeatures |= BRITEVEX.Machines.Features.Lines;
				}

				/// <summary>
				/// Nothing is subscribed or held here, so there is nothing to release.
				/// </summary>
				public void Dispose() { }

				public BottomPanelItem Item { get; private set; }
		}
}
