using ReelsEngine;

namespace BRITEVEX.Machines
{
	namespace Slots.Games.Common
	{
		namespace BigVideo
		{
			public struct BigVideoParameters
			{
				public readonly SuperStackDescription SuperStack;
				public readonly bool IsStop;

				public BigVideoParameters(SuperStackDescription superStack, bool isStop = false)
				{
					SuperStack = superStack;
					IsStop = isStop;
				}
			}
		}
	}
}
