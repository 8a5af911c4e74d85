namespace BonusGame.Api.Model.Dto.V1
{
	public class BonusGameApiPreviewDto
	{
		public string gameId;
		public ItemDto[] items;
		public CombinationDto[] combinations;
		public object info;
	}
}
