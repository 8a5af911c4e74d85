/*
 * Selects, in their original order, the icon infos whose IconId appears in the given id array, as
 * a new list. Duplicate ids do not duplicate entries, since each info is tested once.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using System.Collections.Generic;
using System.Linq;


namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetIconInfosOnViewReelsCommand : ICommandWithResult<IReadOnlyList<ReelLinePositionIconInfo>>
	{
		private readonly int[] _iconIds;
		private IReadOnlyList<ReelLinePositionIconInfo> _iconInfos;

		public GetIconInfosOnViewReelsCommand(int[] iconIds, IReadOnlyList<ReelLinePositionIconInfo> iconInfos)
		{
			_iconIds = iconIds;
			_iconInfos = iconInfos;
		}

		public void Execute()
		{
			Result = _iconInfos.Where(icon => _iconIds.Contains(icon.IconId)).ToList();
		}

		public IReadOnlyList<ReelLinePositionIconInfo> Result { get; private set; }
	}
}
