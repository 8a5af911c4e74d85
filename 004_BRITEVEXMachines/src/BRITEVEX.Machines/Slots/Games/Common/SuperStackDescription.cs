/*
 * Describes a super stack on the reels: its position and size, the icon id, the multiplier, and
 * the stack and extra icons it covers.
 */
using System.Collections.Generic;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class SuperStackDescription
    {
        /// <summary>
        /// Координаты суперстака на барабанах
        /// </summary>
        public Point Position;
        public Size Size;
        /// <summary>
        /// Both lists are created in the constructor and have private setters, so after
        /// construction they are never null.
        /// </summary>
        public List<IconInfo> AdditionalIcons { get; private set; }
        public List<IconInfo> StackIcons { get; private set; }
        public int IconId;
        public int Multiplier;

        public SuperStackDescription()
        {
            AdditionalIcons = new List<IconInfo>();
            StackIcons = new List<IconInfo>();
        }

        /// <summary>
        /// An empty Size marks a description with no super stack.
        /// </summary>
        public bool IsValid
        {
            get { return !Size.Equals(Size.Empty); }
        }
    }
}
