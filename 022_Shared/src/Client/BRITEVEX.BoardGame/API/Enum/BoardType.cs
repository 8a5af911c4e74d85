/*
 * Content-marked enum of board kinds; Unknown is the zero default.
 */
using Evtero.Core.Services.Content;

namespace BRITEVEX.BoardGame.API.Enum
{
	[ContentEnum]
	public enum BoardType
	{
		Unknown = 0,
		SnakesAndLadders = 1
	}
}
