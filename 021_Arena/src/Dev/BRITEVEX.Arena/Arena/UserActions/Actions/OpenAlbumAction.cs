/*
 * Opens the collectibles album for two message actions, a plain open and an ace launch, by running
 * OpenSlotoCardsRootCommand with settings built from the message. GetOpeningSettings chooses the
 * target. An ace launch goes to the ace game; otherwise the message's action data selects either
 * the crafting preview popup or the gallery. Every target receives the action source converted to
 * an album source.
 */
namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
	#region Usings
	using System.Threading.Tasks;

	using SYDENOR.Common.Controllers.Infra;

	using BRITEVEX.AutofacExtensions.Factories;
	using BRITEVEX.InApp.API.Model;
	using BRITEVEX.InApp.API.UserMessages;
	using BRITEVEX.Shared.Collectibles;
	using BRITEVEX.Shared.UserMessages;
	using BRITEVEX.SlotoCards.Command;

	#endregion

	public class OpenAlbumAction : UserActionBase
	{
		#region Fields

		private readonly CommandFactory _commandFactory;

		#endregion

		#region Constructors

		public OpenAlbumAction(CommandFactory commandFactory)
		{
			this._commandFactory = commandFactory;
		}

		#endregion

	    #region Overrides of ActionBase

		public override bool CanExecute(UserMessageModel message)
		{
		    // Either action is accepted here; Execute calls IsOpenAceAction again later to tell
		    // the two apart.
		    return IsSimpleOpen(message) 
                || IsOpenAceAction(message);
		}

		public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource)
		{
		    var setting = GetOpeningSettings(message, actionSource);

		    await this._commandFactory.Get<OpenSlotoCardsRootCommand>().Execute(controller, setting);

			return ActionResult.Default;
		}

	    #endregion

	    #region Private methods

	    private static CollectiblesOpenAlbumSetting GetOpeningSettings(UserMessageModel message, ActionSource actionSource)
	    {
	        CollectiblesOpenAlbumSetting collectiblesOpenAlbumSetting;
	        var openAlbumSource = ConvertToOpenAlbumSource(actionSource);
	        
            // The ace launch is checked first, so its action data is never read.
            if (IsOpenAceAction(message))
	        {
                collectiblesOpenAlbumSetting = CollectiblesOpenAlbumSetting.ToAceGame(openAlbumSource);
            }
	        else
	        {
                bool craftingPopupRequired;
                // bool.TryParse yields true for text such as "true" or "True"; null, empty, or any
                // other text such as "yes" leaves false, which opens the gallery.
                bool.TryParse(message.ActionData, out craftingPopupRequired);

                collectiblesOpenAlbumSetting = craftingPopupRequired ? 
                    CollectiblesOpenAlbumSetting.ToCraftingPreviewPopup(openAlbumSource) : 
                    CollectiblesOpenAlbumSetting.ToGallery(openAlbumSource);
            }

            return collectiblesOpenAlbumSetting;
	    }

	    private static bool IsSimpleOpen(UserMessageModel message)
	    {
	        return MessageAction.CollectiblesOpenAlbum == message.Data.Action;
	    }

	    private static bool IsOpenAceAction(UserMessageModel message)
	    {
	        return MessageAction.AlbumAceLaunch == message.Data.Action;
	    }

	    /// <summary>
	    /// Maps five action sources one to one and turns any other source into Unknown; unlike the
	    /// game launch mapping, LobbyBanner keeps its own value here.
	    /// </summary>
	    private static CollectiblesOpenAlbumSource ConvertToOpenAlbumSource(ActionSource source)
	    {
	        switch (source)
	        {
                case ActionSource.InApp:
                    return CollectiblesOpenAlbumSource.InApp;

                case ActionSource.LobbyBanner:
                    return CollectiblesOpenAlbumSource.LobbyBanner;

                case ActionSource.ArenaButton:
                    return CollectiblesOpenAlbumSource.ArenaButton;

                case ActionSource.HotTodayInApp:
                    return CollectiblesOpenAlbumSource.HotTodayInApp;

                case ActionSource.NewsFeed:
                    return CollectiblesOpenAlbumSource.NewsFeed;

                default:
                    return CollectiblesOpenAlbumSource.Unknown;
            }
	    }

	    #endregion
	}
}
