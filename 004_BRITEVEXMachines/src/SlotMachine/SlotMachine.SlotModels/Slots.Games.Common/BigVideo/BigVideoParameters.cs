/*
 * Carries the super stack a big video is shown for, plus a flag that BigVideoSceneObject.Stop
 * reads to skip reloading the decoder. A second constructor accepts the SuperStacks variant and
 * converts it into a SuperStackDescription.
 */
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

				public BigVideoParameters(SuperStacks.SuperStackDescription superStack, bool isStop = false)
					: this(Copy(superStack), isStop)
				{
				}

				/// <summary>
				/// A null source stays null. The icon lists are appended into the copy's own lists
				/// rather than assigned.
				/// </summary>
				private static SuperStackDescription Copy(SuperStacks.SuperStackDescription source)
				{
					if (source == null)
						return null;
					var copy = new SuperStackDescription
					{
						Position = source.Position,
						Size = source.Size,
						IconId = source.IconId,
						Multiplier = source.Multiplier
					};
					copy.AdditionalIcons.AddRange(source.AdditionalIcons);
					copy.StackIcons.AddRange(source.StackIcons);
					return copy;
				}
			}
		}
	}
}
