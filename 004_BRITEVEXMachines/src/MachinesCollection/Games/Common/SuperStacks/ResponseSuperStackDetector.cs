/*
 * Builds superstack descriptions from the stacks a spin response already lists, instead of
 * searching the reels. Each server stack's ordinal positions are mapped to grid points on
 * ReelAreaSize, with the first and last positions giving the stack's corners. The matching icons
 * from the flattened view reels become its StackIcons. The win-line icon indexes are stored on the
 * detector before any description is built, ahead of GetAdditionalStackItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using Evtero;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.SuperStacks
{
    public class ResponseSuperStackDetector : BaseStackDetector
    {
        public ResponseSuperStackDetector(Size slotSize, List<int> wildIconIds) : base(new Size(0, 0), slotSize, wildIconIds)
        {
        }

        public SuperStackDescription GetSuperStack(SpinResponseEx response)
        {
            // GetSuperStacks never returns an empty array: with no server stacks it returns one
            // empty description, so First yields that.
            return GetSuperStacks(response).First();
        }

        public SuperStackDescription[] GetSuperStacks(SpinResponseEx response)
        {
            var nreSuperStacks = response.SuperStacks;

            var reelsList = ConvertViewReelsToPlainList(response.ViewReels);

            WinLinesIconCollection = response.WinLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

            //if there are no superstacks from server, return default (empty) stack
            if (nreSuperStacks == null || nreSuperStacks.Length == 0)
            {
                return new[]{new SuperStackDescription()};
            }

            //add every stack that has been found on the server to the list in bounds of the viewReels
            return nreSuperStacks.Select(
                s =>
                {
                    //calculate parameters of stack
                    var stackTopLeftPos = GetIconPosition(s.positions.First());
                    // With a reel width of 5, positions 1 and 13 give corners (1,0) and (3,2), so
                    // the Size is 3 by 3.
                    var stackBotRightPos = GetIconPosition(s.positions.Last());

                    //create actual info about stack
                    var stackInfo = new SuperStackDescription
                    {
                        Multiplier = s.multiplier,
                        IconId = s.leadIconId,
                        Position = stackTopLeftPos,
                        Size = new Size(stackBotRightPos.X - stackTopLeftPos.X + 1, stackBotRightPos.Y - stackTopLeftPos.Y + 1)
                    };

                    // Each position must match some icon's OrdinalNumber in the flattened reels;
                    // otherwise First throws InvalidOperationException.
                    stackInfo.StackIcons.AddRange(s.positions.Select(p => reelsList.First(i => i.OrdinalNumber == p)));

                    stackInfo.AdditionalIcons.AddRange(GetAdditionalStackItems(reelsList, stackInfo));

                    return stackInfo;
                }).ToArray();
        }

        private Point GetIconPosition(int ordinalNumber)
        {
            // Ordinals run across the reel area's width first: with a width of 5, ordinal 7 maps
            // to X 2, Y 1.
            return new Point(ordinalNumber % ReelAreaSize.Width, ordinalNumber / ReelAreaSize.Width);
        }
    }

    public class SuperStackDescription
    {
        public List<IconInfo> AdditionalIcons { get; private set; }
        public List<IconInfo> StackIcons { get; private set; }
        public Point Position;
        public Size Size;
        public int IconId;
        public int Multiplier;
        

        public SuperStackDescription()
        {
            AdditionalIcons = new List<IconInfo>();
            StackIcons = new List<IconInfo>();
        }

        public bool IsValid
        {
            get { return !Size.Equals(Size.Empty); }
        }
    }
}
