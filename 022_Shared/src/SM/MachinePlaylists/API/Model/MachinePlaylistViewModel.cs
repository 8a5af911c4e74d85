using BRITEVEX.Games.API.Model;

namespace SM.MachinePlaylists.API.Model
{
    // A machine playlist the playlists module puts among the lobby's game icons (event "AddMachinePlaylists"):
    // a column of machines as wide as Width.
    public class MachinePlaylistViewModel : ArenaIconViewModel
    {
        public int Width;
    }
}
