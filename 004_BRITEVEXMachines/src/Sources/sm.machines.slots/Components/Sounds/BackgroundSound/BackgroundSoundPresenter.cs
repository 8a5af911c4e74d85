/*
 * Maps the spin type of a request to one of two audio players taken from a sound scene.
 * SetRootNode must be called first: it finds the "reels_spin" and "reels_free_spin" nodes, takes
 * the first sound player node under each, and stores their players under the regular and free-spin
 * keys. GetPlayer then returns the player for the identifier's spin type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.AudioPlayers;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Abstract;
using BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound.Core;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Sounds.BackgroundSound
{
    public class BackgroundSoundPresenter : ISoundPresenter
    {
        private readonly Dictionary<string, AbstractPlayer> _soundResources = new Dictionary<string, AbstractPlayer>();

        public void SetRootNode(ContainerNode rootScene)
        {
            if (rootScene == null)
                throw new ArgumentNullException("RootScene can't be 'null'");

            PrepareSoundResources(rootScene);
        }

        public AbstractPlayer GetPlayer(Identifier identifier, SpinResponseEx response)
        {
            var spinMode = GetSpinMode(identifier, response);
            // Returns null when no player is stored under the key, for instance before SetRootNode
            // has run.
            return _soundResources.FirstOrDefault(s => s.Key == spinMode).Value;
        }

        private string GetSpinMode(Identifier identifier, SpinResponseEx response)
        {
            // Any spin type other than Regular counts as free spin; the response argument is not
            // consulted.
            return identifier.SpinType != SpinType.Regular
                ? BackgroundSoundConstants.FreeSpinMode
                : BackgroundSoundConstants.RegularSpinMode;
        }

        private void PrepareSoundResources(ContainerNode rootScene)
        {
            var scene = rootScene as AbstractNode;

            // First() throws if a node has no sound player node beneath it.
            var spinSound = scene.FindById<ControlNode>("reels_spin").FindByType<SoundPlayerNode>().First().Player;
            var freeSpinSound = scene.FindById<ControlNode>("reels_free_spin").FindByType<SoundPlayerNode>().First()
                .Player;

            if (spinSound == null || freeSpinSound == null)
                throw new ArgumentNullException("Sounds' resource not found");

            // Dictionary.Add throws if this runs a second time, because both keys are already
            // present.
            _soundResources.Add(BackgroundSoundConstants.RegularSpinMode, spinSound);
            _soundResources.Add(BackgroundSoundConstants.FreeSpinMode, freeSpinSound);
        }
    }
}
