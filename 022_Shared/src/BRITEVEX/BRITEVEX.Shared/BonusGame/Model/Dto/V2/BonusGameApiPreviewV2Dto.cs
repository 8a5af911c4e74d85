/*
 * Base result type for V2 GetGamePreview<T>: round id and selected item ids.
 */
using SYDENOR.Common.Dto;

namespace BonusGame.Api.Model.Dto.V2
{
	public class BonusGameApiPreviewV2Dto : IDto
	{
		public int roundId;
		public int[] selectedItemIds;
	}
}
