/*
 * Sound presenter. It receives the root scene node through SetRootNode and returns an audio player
 * for an identifier in the context of a spin response.
 */
using Evtero.AudioPlayers;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Abstract
{
    public interface ISoundPresenter
    {
        void SetRootNode(ContainerNode rootScene);

        AbstractPlayer GetPlayer(Identifier identifier, SpinResponseEx response);
    }
}
