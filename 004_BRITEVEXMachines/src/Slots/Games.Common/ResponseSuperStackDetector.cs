/*
 * Reads super stacks reported in the spin response instead of detecting them from the reels. Each
 * reported stack is turned into a SuperStackDescription holding its multiplier, lead icon,
 * bounding position and size, its own icons and neighbouring win-line icons.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class ResponseSuperStackDetector : BaseStackDetector
	{
		
		/// <summary>
		/// The minimum stack size is left as an empty Size, since nothing is detected here.
		/// slotSize.Width is the reel count used to turn ordinals into positions.
		/// </summary>
		public ResponseSuperStackDetector (Size slotSize, IList<int> wildIconIds)
			: base (new Size (), slotSize, wildIconIds)
		{
            
		}
       
		/// <summary>
		/// When the response has no stacks, this returns the single default description rather than
		/// throwing.
		/// </summary>
		public SuperStackDescription GetSuperStack (SpinResponseEx response)
		{
			return GetSuperStacks (response).First ();
		}
        
		public SuperStackDescription[] GetSuperStacks (SpinResponseEx response)
		{
		    var superStacks = response.SuperStacks;
		    var reelsList = ConvertViewReelsToPlainList (response.ViewReels);
			// This must be set before GetAdditionalStackItems runs, and it is overwritten on every
			// call.
			WinLinesIconCollection = response.WinLines.SelectMany (p => p.IconsIndexes).Distinct ().ToList ();

            // Callers always get at least one element: a default-constructed description when
            // there is nothing to report.
            if (superStacks == null || superStacks.Length == 0)
            {
                return new SuperStackDescription[]
			           {
			               new SuperStackDescription ()
			           };
            }

			return superStacks.Select (s =>
			                           {    
			                               // The bounds come from the first and last reported
			                               // positions. With width 5 and positions 6, 7, 11, 12,
			                               // first is (1,1), last is (2,2) and the size is 2x2.
			                               var firstIconPosition = GetIconPosition (s.positions.First ());
			                               var lastIconPosition = GetIconPosition (s.positions.Last ());

			                               var result = new SuperStackDescription
			                                    {
			                                        Multiplier = s.multiplier,
			                                        IconId = s.leadIconId,
			                                        Position = firstIconPosition,
			                                        Size = new Size (lastIconPosition.X - firstIconPosition.X + 1,
			                                                         lastIconPosition.Y - firstIconPosition.Y + 1),
			                                    };

			                               // First throws if a reported ordinal is not on the
			                               // reels.
			                               result.StackIcons.AddRange (s.positions.Select (p => reelsList.First (i => i.OrdinalNumber == p)));
			                               result.AdditionalIcons.AddRange (GetAdditionalStackItems (reelsList, result));
			                               return result;
			                           }).ToArray ();

		}

        /// <summary>
        /// X is the column and Y the row: with width 5, ordinal 13 gives (3,2).
        /// </summary>
        private Point GetIconPosition (int ordinalNumber)
        {
            return new Point (ordinalNumber % ReelAreaSize.Width, ordinalNumber / ReelAreaSize.Width);
        }
	}

}
