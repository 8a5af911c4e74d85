using System;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.Animation;
using BRITEVEX.Machines.Slots.Components.Animations;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    /// <summary>
    /// Специальный компонент анимации для игры
    /// "Giant Wolf"
    /// По сути, специализированный RegularSpinAnimationComponent
    /// Отличие в том, что во время анимации меняются звуки,
    /// что нужно для проигрывания повышающий-понижающих ноток в FreeSpins
    /// </summary>
    internal class GiantWolfRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly FreeSpinsSoundWithStatesComponent _fsSound;

        public GiantWolfRegularSpinAnimationComponent(FreeSpinsSoundWithStatesComponent fsSound)
        {
            _fsSound = fsSound;
        }

        /// <summary>
        /// Перегружаем чтобы вставить особые действия для высоких и низких
        /// тонов в FreeSpins
        /// </summary>
        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(BaseActionPlanBuilder apb, SpinResponseEx response, Func<IReelSoundModel> soundModelFactory)
        {
            
            var a = base.CreateAutoSpinsLineAnimation(apb, response, soundModelFactory);
            if (response.WinLines.Count == 0)
            {
                return a;
            }
            return new SequenceAction(
                    new FuncAction(()=> _fsSound.LowSound()),
                    a,
                    new FuncAction(()=> _fsSound.HighSound())
                );
        }
    }
}
