/*
 * Finds the multiplier popup's scene objects once, at construction, and exposes them with the
 * popup's state names as public read-only members. The class has no behaviour beyond these
 * lookups; other code drives the animations. Dice and multiplier-win objects are gathered through
 * numbered id patterns. For each one, the nested anim holder goes into a parallel list at the same
 * index.
 */
using System.Collections.Generic;
using Evtero.Scene;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource(sceneObjectPath: "popups/diceMultiplier/scene.object")]
    public class RiverBoatRandomMultiplierPopup : UIControl
    {
        /// <summary>
        /// These state names are for callers to post to the exposed objects; the class itself never
        /// uses them.
        /// </summary>
        public const string State_Play = "play";
        public const string State_Off = "off";
        public const string State_Show = "show";
        public const string State_Default = "default";
        public const string State_Win0 = "win_0";
        public const string State_Win1 = "win_1";
        public const string State_WinStart = "win_start";
        public const string State_WinStaticFlying = "win_static_flying";
        
        public readonly SceneObject DiceStartAnim;
        public readonly IList<SceneObject> MultiplierWinTextArr;
        public readonly SceneObject SoundDice;
        public readonly SceneObject SoundFlyEffect;
        public readonly IList<SceneObject> DicesArr;
        public readonly IList<SceneObject> DiceAnimHolderArr;
        public readonly SceneObject Dice00;
        public readonly SceneObject Dice00AnimHolder;
        public readonly SceneObject SplashCoinsStart;
        public readonly List<SceneObject> SplashCoinsAnimHolderArr;
        public readonly SceneObject SplashCoinsEnd;

        public RiverBoatRandomMultiplierPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            SplashCoinsStart = _sceneObject.BFSearch<SceneObject>("splash_coins_start");
            SplashCoinsEnd = _sceneObject.BFSearch<SceneObject>("splash_coins_end");
            SoundDice = _sceneObject.BFSearch<SceneObject>("sound_dice");
            SoundFlyEffect = _sceneObject.BFSearch<SceneObject>("sound_fly_efect");


            DiceStartAnim = _sceneObject.BFSearch<SceneObject>("dice_start_anim");
            // The order of DicesArr fixes the index that each dice's holder gets in
            // DiceAnimHolderArr below.
            DicesArr = _sceneObject.GetAllChildByPattern<SceneObject>("dice_{0}");
            Dice00 = _sceneObject.BFSearch<SceneObject>("dice_0_0");
            DiceAnimHolderArr = new List<SceneObject>();
            foreach (var dice00 in DicesArr)
            {
                // Holders are added in DicesArr order, so DiceAnimHolderArr[i] is the holder
                // inside DicesArr[i].
                DiceAnimHolderArr.Add(dice00.BFSearch<SceneObject>("dice_anim_holder"));
            }
            // dice_0_0 is searched on its own and must be found, because its holder is looked up
            // on it right away.
            Dice00AnimHolder = Dice00.BFSearch<SceneObject>("dice_anim_holder");


            MultiplierWinTextArr = _sceneObject.GetAllChildByPattern<SceneObject>("multiplier_win_{0}");
            SplashCoinsAnimHolderArr = new List<SceneObject>();
            foreach (var multiplierWin in MultiplierWinTextArr)
            {
                // SplashCoinsAnimHolderArr[i] is the splash holder inside MultiplierWinTextArr[i],
                // since both lists are filled in the same order.
                SplashCoinsAnimHolderArr.Add(multiplierWin.BFSearch<SceneObject>("splash_coins_anim_holder"));
            }
        }

    }
}
