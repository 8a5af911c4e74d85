/*
 * Adds a public Width field to ArenaIconViewModel; it is 0 until assigned.
 */
using BRITEVEX.Games.API.Model;

namespace SM.MachinePlaylists.API.Model
{
    public class MachinePlaylistViewModel : ArenaIconViewModel
    {
        public int Width;
    }
}
