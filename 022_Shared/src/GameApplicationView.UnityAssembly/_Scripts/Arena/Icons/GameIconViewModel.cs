/*
 * Lobby icon view model that holds display flags and a GameModel, and raises click, long tap,
 * hover, tooltip and favourites events through public dispatch methods. An implicit conversion
 * turns an icon of the older type into this type. It keeps one wrapper per older instance, so
 * repeated conversions return the same object with refreshed fields.
 */
using System;
using BRITEVEX.Contracts.Arena;
using Evtero.Reactions;

namespace BRITEVEX.Games.API.Model
{
	public class GameIconViewModel : ArenaIconViewModel
	{
		public bool IsEmpty;
		public bool IsDummy;

		public bool IsFreeSpinsMode;
		public bool IgnoreProgress;
		public bool IsMainFeatured;
		public bool IsTournamania;
		public bool IsLinkedChain;
		public bool IsLinkedJackpot;
		public bool IsLastGameInArena;
		public bool IsTrillionaire;
		public string JackpotSubtype = "default";
		public ArenaRoom ArenaRoom;
		public bool IsNeedToShowDownloadSize;
		public bool IsNeedToShowDownloadCancel;

		public GameModel GameModel;
		
		/// <summary>
		/// Each event starts with an empty delegate, so raising it needs no null check even with no
		/// subscribers.
		/// </summary>
		public event Action<GameIconViewModel> Clicked = delegate { };
		public event Action<GameModel> LongTap = delegate { };
		public event Action<GameIconViewModel, bool> TooltipRequested = delegate { };
		public event Action<bool, GameIconViewModel> DelayedHoverEvent = delegate { };
		public event Action<GameIconViewModel> FavoritesButtonClicked = delegate { };

		public void Click()
		{
			Clicked(this);
		}

		public void DoLongTap()
		{
			LongTap(GameModel);
		}

		public void DispatchDelayedHover(bool isHovered, GameIconViewModel gameModel)
		{
			DelayedHoverEvent(isHovered, gameModel);
		}

		public void DispatcFavoritesButtonClicked(GameIconViewModel gameModel)
		{
			FavoritesButtonClicked(gameModel);
		}

		public void ShowTooltip(bool isLevelMapSession)
		{
			TooltipRequested(this, isLevelMapSession);
		}

		/// <summary>
		/// Weak table from older icons to their wrappers. An entry does not keep the older icon
		/// alive and disappears when it is collected.
		/// </summary>
		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Shared.Common.Model.GameIconViewModel, GameIconViewModel> _fromOlderIcon =
			new System.Runtime.CompilerServices.ConditionalWeakTable<BRITEVEX.Shared.Common.Model.GameIconViewModel, GameIconViewModel>();

		/// <summary>
		/// GetValue runs the factory only for an unseen icon, so the Clicked and LongTap forwarders
		/// are attached once per older icon. The copied fields are refreshed on every conversion.
		/// Flags outside the five copied here keep whatever the wrapper already holds.
		/// </summary>
		public static implicit operator GameIconViewModel(BRITEVEX.Shared.Common.Model.GameIconViewModel icon)
		{
			if (icon == null)
				return null;
			var newer = _fromOlderIcon.GetValue(icon, i =>
			{
				var created = new GameIconViewModel();
				i.Clicked += _ => created.Click();
				i.LongTap += _ => created.DoLongTap();
				return created;
			});
			newer.GameModel = GameModel.From(icon.GameModel);
			newer.IsDummy = icon.IsDummy;
			newer.IsFreeSpinsMode = icon.IsFreeSpinsMode;
			newer.IgnoreProgress = icon.IgnoreProgress;
			newer.IsMainFeatured = icon.IsMainFeatured;
			return newer;
		}

		/// <summary>
		/// Falls back to the default type name when no GameModel is attached.
		/// </summary>
		public override string ToString()
		{
			if (GameModel != null) {
				return GameModel.ToString();
			}

			return base.ToString();
		}

		/// <summary>
		/// Clears both linked flags together.
		/// </summary>
		public void ResetLinkedJackpot()
		{
			IsLinkedChain = false;
			IsLinkedJackpot = false;
		}
	}
}
