/*
 * Carries the list of cards to create, each as an album id and card id pair.
 */
using System.Collections.Generic;

namespace BRITEVEX.SlotoCards.API.Commands.Params
{
	public class CreateSlotoCardsParams
	{
		public List<CardParam> Cards { get;  }

		public CreateSlotoCardsParams(List<CardParam> cardsInfo)
		{
			Cards = cardsInfo;
		}

		public class CardParam
		{
			public readonly int CardId;
			public readonly int AlbumId;

			/// <summary>
			/// Takes the album id first, although the fields list CardId first.
			/// </summary>
			public CardParam(int albumId, int cardId)
			{
				CardId = cardId;
				AlbumId = albumId;
			}
		}
	}
}
