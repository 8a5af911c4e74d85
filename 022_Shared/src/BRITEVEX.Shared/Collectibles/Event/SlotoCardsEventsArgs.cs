/*
 * Event payload classes for collectibles notifications, each storing its constructor arguments in
 * public readonly fields with no checks, so null models, infos or arrays pass on as given.
 */
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.Shared.Collectibles
{
	public class AceChallengeCompletedEventArgs
	{
		public readonly AlbumModel AlbumModel;

		public AceChallengeCompletedEventArgs( AlbumModel albumModel )
		{
			AlbumModel = albumModel;
		}
	}

	public class AlbumFinishedEventArgs
	{
		public readonly AlbumModel AlbumModel;
		public readonly AlbumCompleteInfo Info;

		public AlbumFinishedEventArgs( AlbumModel albumModel, AlbumCompleteInfo info )
		{
			AlbumModel = albumModel;
			Info = info;
		}
	}

	public class SetFinishedEventArgs
	{
		public readonly SetModel SetModel;
		public readonly SetCompleteInfo Info;

		public SetFinishedEventArgs( SetModel setModel, SetCompleteInfo info )
		{
			SetModel = setModel;
			Info = info;
		}
	}

	/// <summary>
	/// Carries the received cards together with the trigger type, auto-close flag, message id and
	/// album id array, all kept exactly as passed in.
	/// </summary>
	public class CardsReceivedEventArgs
	{
		public readonly CardModel[] CardModels;

		public readonly CardsReceivedInfo Info;
		public readonly string TriggerType;
		public readonly bool AutoClose;

		public readonly string MessageId;
		public readonly int[] AffectedAlbumIds;

		public CardsReceivedEventArgs( CardModel[] cardModels, CardsReceivedInfo info, string triggerType, bool autoClose, string messageId, int[] affectedAlbumIds )
		{
			Info = info;
			CardModels = cardModels;
			TriggerType = triggerType;
			AutoClose = autoClose;
			MessageId = messageId;
			AffectedAlbumIds = affectedAlbumIds;
		}
	}
}
