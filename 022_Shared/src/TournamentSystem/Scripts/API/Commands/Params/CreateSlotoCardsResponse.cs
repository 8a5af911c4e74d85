/*
 * Response to a card creation request: per card, its album id, card id and the resulting
 * CardModel.
 */
using System.Collections.Generic;
using BRITEVEX.SlotoCards.API.Model;

namespace BRITEVEX.SlotoCards.API.Commands.Params
{
	public class CreateSlotoCardsResponse
	{
		public List<CardResponse> Cards { get;  }

		public CreateSlotoCardsResponse(List<CardResponse> cards)
		{
			Cards = cards;
		}

		public class CardResponse
		{
			public readonly int CardId;
			public readonly int AlbumId;
			public readonly CardModel CardModel;

			/// <summary>
			/// Argument order is album id, then card id, then model.
			/// </summary>
			public CardResponse(int albumId, int cardId, CardModel cardModel)
			{
				CardId = cardId;
				AlbumId = albumId;
				CardModel = cardModel;
			}
		}
	}
}
