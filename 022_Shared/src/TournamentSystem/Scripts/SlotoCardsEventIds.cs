/*
 * Argument types for album, set, Ace challenge and card events, plus string names for event-bus
 * events. Each args class stores what its constructor is given, in readonly fields; arrays are
 * stored as passed, not copied.
 */
namespace BRITEVEX.SlotoCards.API.Events
{
	public class AceChallengeCompletedEventArgs
	{
		/// <summary>
		/// Written with the Model namespace prefix, as are the other model references in this file.
		/// </summary>
		public readonly Model.AlbumModel AlbumModel;

		public AceChallengeCompletedEventArgs(Model.AlbumModel albumModel)
		{
			AlbumModel = albumModel;
		}
	}
	
	public class AlbumFinishedEventArgs
	{
		public readonly Model.AlbumModel AlbumModel;
		public readonly Model.AlbumCompleteInfo Info;

		public AlbumFinishedEventArgs(Model.AlbumModel albumModel, Model.AlbumCompleteInfo info)
		{
			AlbumModel = albumModel;
			Info  = info;
		}
	}

	public class SetFinishedEventArgs
	{
		public readonly Model.SetModel SetModel;
		public readonly Model.SetCompleteInfo Info;

		public SetFinishedEventArgs(Model.SetModel setModel, Model.SetCompleteInfo info)
		{
			SetModel = setModel;
			Info = info;
		}
	}

	public class CardsReceivedEventArgs
	{
		public readonly Model.CardModel[] CardModels;
		public readonly Model.CardsReceivedInfo Info;
		public readonly string TriggerType;
		public readonly bool AutoClose;
		public readonly string MessageId;

		public readonly int[] AffectedAlbumIds;

		/// <summary>
		/// Assignments follow a different order from the parameters; each value goes to the field
		/// of the same name.
		/// </summary>
		public CardsReceivedEventArgs(Model.CardModel[] cardModels, Model.CardsReceivedInfo info, string triggerType, bool autoClose, string messageId, int[] affectedAlbumIds)
		{
			Info = info;
			CardModels = cardModels;
			TriggerType = triggerType;
			AutoClose = autoClose;
			MessageId = messageId;
			AffectedAlbumIds = affectedAlbumIds;
		}
	}

	public class SlotoCardsEventBusEvents
	{
		/// <summary>
		/// The string value differs from the constant's name, so code that matches on the raw
		/// string must use "CardsReceivedWasShown".
		/// </summary>
		public const string CardsReceivedInfoWithDublicateWasShown = "CardsReceivedWasShown";
		public const string HasArchivedAlbums = "HasArchivedAlbums";
		public const string PreloadArchivedAlbums = "PreloadArchivedAlbums";
		public const string ShowAlbumsArchive = "ShowAlbumsArchive";
	}
}
