/*
 * Runs a two-stage pick round over 4 skull buttons and 16 item buttons, switching between a
 * skull-picking level and an item-picking level. OnInitialize looks up the scene objects and Init
 * resets the round state. WaitForResult then starts a fresh round, or OnRestore first rebuilds the
 * board from a Restore334Dto and sets restoreMode so that WaitForResult skips the intro. Each pick
 * goes to the Processor, and the MiniGame334Dto it returns decides which animation plays, which
 * level comes next and whether the loop ends. selectedSkullsValues and selectedItemsValues hold
 * the value revealed for each slot, or EmptyPlace for a slot not yet picked, and the animation and
 * touchability helpers read them to find the slots that are still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.GameSurface;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.MiniGames.Infra;
using Evtero.SceneV2;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    internal class Round0 : SceneBase
    {
        /// <summary>
        /// Marks a slot not yet picked. Every check compares against it exactly, so it stays
        /// distinct from 0, which is a lose, and from the other negative item values, which are
        /// pick-a-skull results.
        /// </summary>
        public const int EmptyPlace = -666;
        /// <summary>
        /// These are the two values of bonusLevel, checked against dto.BonusLevel: 1 is the item
        /// level and 0 is the skull level.
        /// </summary>
        public const int BonusLevelPickItem = 1;
        public const int BonusLevelPickSkull = 0;
        public const int SkullDistance = 1287;
        /// <summary>
        /// Extra wait in milliseconds after both selections are unsubscribed at the end of
        /// WaitForResult.
        /// </summary>
        public const int StarMoveDuration = 2000;

        private SceneObject txtTotalWin;
        private SceneObject txtTopPanel;
        /// <summary>
        /// PlayFlyStarsAnimation indexes these by skull index and moves each star from
        /// skullPinCenters[skull] to itemPinCenters[item].
        /// </summary>
        private SceneObject[] flyStars;
        private SceneObject[] skullPinCenters;
        private SceneObject[] itemPinCenters;

        private SceneObject itemsContainer;

        private SelectionItem[] skullItems;
        private SelectionItem[] items;

        /// <summary>
        /// These are single effect instances. Each is attached under the anim_holder of the
        /// animating item and removed again when its animation ends.
        /// </summary>
        private SceneObject itemWinEffect;
        private SceneObject itemLoseEffect;

        private Selection skullSelection;
        private Selection itemSelection;

        /// <summary>
        /// Revealed value per slot, or EmptyPlace. Init sizes them 16 and 4, matching the item and
        /// skull button counts selected in OnInitialize.
        /// </summary>
        private int[] selectedItemsValues;
        private int[] selectedSkullsValues;

        private SceneObject skullsBg;
        private SceneObject itemsBg;

        private SceneObject soundStars;
        private SceneObject soundPickSkull;
        private SceneObject soundPickItem;
        private SceneObject soundBg;
        private SceneObject soundDownItem;
        private SceneObject soundWinItem;
        private SceneObject soundLoseItem;
        private SceneObject soundDownSkull;
        private SceneObject soundSkullWin;

        protected override string ScenePath
        {
            get { return @"bonus/round0/scene.object"; }
        }

        protected override void OnInitialize()
        {
            var skullsContainer = Scene.ById("skulls");
            skullItems = skullsContainer.Select<AbstractButton>("skull_{0}", 4).Select(btn => new SelectionItem(btn)).ToArray();
            itemsContainer = Scene.ById("items");
            items = itemsContainer.Select<AbstractButton>("item_{0}", 16).Select(btn => new SelectionItem(btn)).ToArray();
            itemWinEffect = Scene.ById("item_win_effect");
            // Detaching the effect from its place in the scene lets the one instance be attached
            // under whichever item is animating.
            itemWinEffect.SceneParent.RemoveChild(itemWinEffect);
            itemLoseEffect = Scene.ById("item_lose_effect");
            itemLoseEffect.SceneParent.RemoveChild(itemLoseEffect);
            txtTotalWin = Scene.ById("txt_total_win");
            txtTopPanel = Scene.ById("txt_top_panel");
            itemsBg = Scene.ById("items_bg");
            skullsBg = Scene.ById("skulls_bg");

            var pinCenters = Scene.ById("pin_centers");

            var itemPinCentersContainer = pinCenters.ById("pin_center_items");
            itemPinCenters =
                itemPinCentersContainer.GetAllChildByPattern<SceneObject>("pin_center_item_{0}").ToArray();
            var skullPinCentersContainer = pinCenters.ById("pin_center_skulls");
            skullPinCenters = skullPinCentersContainer.GetAllChildByPattern<SceneObject>("pin_center_skull_{0}").ToArray();

            var flyStarsContainer = Scene.ById("fly_stars");
            flyStars = flyStarsContainer.GetAllChildByPattern<SceneObject>("fly_star_{0}").ToArray();

            soundStars = Scene.ById("sound_stars");
            soundPickSkull = Scene.ById("sound_pick_a_skull");
            soundPickItem = Scene.ById("sound_pick_item");
            soundBg = Scene.ById("sound_bg");
            soundDownItem = Scene.ById("sound_down_item");
            soundWinItem = Scene.ById("sound_win_item");
            soundLoseItem = Scene.ById("sound_lose_item");
            soundDownSkull = Scene.ById("sound_down_skull");
            soundSkullWin = Scene.ById("sound_skull_win");


        }

        /// <summary>
        /// Resets the per-round state. Every slot starts at EmptyPlace and play starts on the skull
        /// level. The selections are rebuilt from the buttons, and the visuals start with skulls
        /// shadowed, items lit, the total at zero and background music playing.
        /// </summary>
        protected override void Init()
        {
            selectedItemsValues = new int[16];
            selectedSkullsValues = new int[4];

            Helper.InitArrayWithValue(selectedItemsValues, EmptyPlace);
            Helper.InitArrayWithValue(selectedSkullsValues, EmptyPlace);


            bonusLevel = BonusLevelPickSkull;
            bonusLevelHasChanged = false;
            bonusFinished = false;
            restoreMode = false;

            skullSelection = new Selection(skullItems.Select(b => b.Item));
            itemSelection = new Selection(items.Select(b => b.Item));

            txtTotalWin.ChangeText(0);
            skullsBg.ToState("shadow_static");
            itemsBg.ToState("lighten_static");
            PlaySound(soundBg);
        }

        /// <summary>
        /// Loops over picks until a lose or a finished result. After the loop it reveals the
        /// remaining slots if the round finished, releases both selections, stops the music and
        /// dims the items.
        /// </summary>
        public async Task WaitForResult(Processor processor)
        {
            // In restore mode OnRestore has already set the top panel and the line states, so the
            // intro plays only for a fresh round.
            if (!restoreMode)
            {
                SwitchTopPanel(bonusLevel);
                await SwitchAnimation(bonusLevel);
                PickASkullAnim();
            }

            var converter = new MiniGame334Converter();

            MiniGame334Dto dto = null;

            do
            {
                var selection = GetSelectionItem(bonusLevel);
                var result = await selection.SelectionResult();
                var hResult = result;
                dto = await processor.Process<MiniGame334Dto>(hResult, converter);
                // This is computed before bonusLevel is updated, so it records whether this pick
                // moves play to the other level.
                bonusLevelHasChanged = !(dto.BonusLevel == bonusLevel);
                // The sound follows the level the pick was made on, not the level the processor
                // moves to.
                var soundSelection = GetSelectionSound(bonusLevel);
                PlaySound(soundSelection);

                if (dto.IsFinished)
                {
                    bonusFinished = true;
                }

                // A positive LevelAmount is a win. A pick that moves play to level 1 (a skull
                // pick) records a skull value. Any other win records the item value and flies
                // stars from every picked skull onto that item.
                if (dto.LevelAmount > 0)
                {
                    
                    bonusLevel = dto.BonusLevel;
                    if (bonusLevelHasChanged && dto.BonusLevel > 0)
                    {
                        // The skull value is stored before HideSkullsBeam and
                        // PlaySkullDisableAnimation run, so both skip the skull just picked.
                        selectedSkullsValues[dto.UserSelection] = (int) dto.LevelAmount;
                        HideSkullsBeam();
                        await PlaySkullWinAnimation(dto.UserSelection, dto.LevelAmount);
                        await PlaySkullDisableAnimation();
                    }
                    else
                    {
                        selectedItemsValues[dto.UserSelection] = (int) dto.LevelAmount;
                        await PlayItemWinAnimation(dto.UserSelection, dto.LevelAmount);
                        // After the item's own win plays, the stars add the sum of all picked
                        // skull values to the item's displayed value.
                        await PlayFlyStarsAnimation(dto.UserSelection);
                    }

                    txtTotalWin.ChangeText(dto.Amount);
                }
                else if (dto.LevelAmount < 0)
                {
                    // A negative LevelAmount is a pick-a-skull item. The value is stored as it is,
                    // so the slot no longer equals EmptyPlace, and the remaining skulls are raised
                    // for the level change that follows.
                    selectedItemsValues[dto.UserSelection] = (int) dto.LevelAmount;
                    bonusLevel = dto.BonusLevel;
                    await PlayItemPickASkullAnimation(dto.UserSelection);
                    await PlaySkullEnableAnimation();
                    txtTotalWin.ChangeText(dto.Amount);
                }
                else if (dto.LevelAmount == 0)
                {
                    // Zero is a lose. The loop breaks at once and skips the level switch. The
                    // closing reveal then runs only if this dto also reports IsFinished.
                    selectedItemsValues[dto.UserSelection] = (int) dto.LevelAmount;
                    await PlayItemLoseAnimation(dto.UserSelection);
                    break;
                }

                // Both the top panel and the line animations change only when the level actually
                // changed, so consecutive item wins keep the item line lit without replaying its
                // activation.
                if (bonusLevelHasChanged)
                {
                    SwitchTopPanel(bonusLevel);
                    await SwitchAnimation(bonusLevel);
                }

                if (bonusFinished)
                {
                    break;
                }
            } while (true);


            // Pause after the last pick before the reveal.
            await Scene.WaitAsync(1500);


            if (dto.IsFinished)
            {
                // Reveals every slot still at EmptyPlace. PlayDimAnimation reads dto.Icons by item
                // index and dto.Values by skull index.
                await PlayDimAnimation(dto.Icons, dto.Values);
            }

            // Unsubscribing ends input on both lines before the final wait and the dimming.
            skullSelection.Unsubscribe();
            itemSelection.Unsubscribe();
            await Scene.WaitAsync(StarMoveDuration);

            TurnOffBackgroundMusic();
            itemsContainer.ToState("shadow");
        }

        /// <summary>
        /// Rebuilds the board from a saved state. InitDataOnRestore has to run before
        /// RestoreSkullItems and RestoreItems, because both read the arrays and the bonusLevel it
        /// fills in. The top panel is set from the dto because bonusLevel is not updated yet at
        /// that point.
        /// </summary>
        public async Task OnRestore(DtoBase dto)
        {
            restoreMode = true;
            var restoreDto = (Restore334Dto) dto;

            SwitchTopPanel(restoreDto.BonusLevel);

            InitDataOnRestore(restoreDto);

            txtTotalWin.ChangeText(restoreDto.Amount);

            RestoreSkullItems(bonusLevel);

            RestoreItems(restoreDto);
            await SwitchAnimation(bonusLevel);
            // When the saved state is waiting for a skull pick, the prompt animation plays just as
            // it does at the start of a fresh round.
            if (restoreDto.UserNeedToChooseSkullOnRestore)
            {
                PickASkullAnim();
            }
        }

        /// <summary>
        /// Dims the line that is not in play, then lights the other. Any level other than 0 or 1
        /// does nothing.
        /// </summary>
        private async Task SwitchAnimation(int bLevel)
        {
            if (bLevel == BonusLevelPickSkull)
            {
                await DisableItemsLine();
                await ActivateSkullsLine();
            }
            else if (bLevel == BonusLevelPickItem)
            {
                await DisableSkullsLine();
                await ActivateItemsLine();
            }
        }


        private void SwitchTopPanel(int bLevel)
        {
            if (bLevel == BonusLevelPickSkull)
            {
                txtTopPanel.ToState("pick_skull");
            }
            else if (bLevel == BonusLevelPickItem)
            {
                txtTopPanel.ToState("pick_item");
            }
        }

        /// <summary>
        /// Touchability is removed before the fade so no item can be picked while the line dims.
        /// The static state is set only after both transitions finish.
        /// </summary>
        private async Task DisableItemsLine()
        {
            var tasks = new List<Task>();
            Helper.MakeItemsTouchability(items, false);
            var task = itemsContainer.ToStateAsync("shadow");
            tasks.Add(task);
            task = itemsBg.ToStateAsync("shadow");
            tasks.Add(task);
            await Task.WhenAll(tasks);
            itemsBg.ToState("shadow_static");
        }

        /// <summary>
        /// Unpicked items shine while the line fades in. They become touchable only after every one
        /// of these tasks has finished.
        /// </summary>
        private async Task ActivateItemsLine()
        {
            var tasks = new List<Task>();
            PlaySound(soundPickItem);
            var task = itemsContainer.ToStateAsync("lighten");
            tasks.Add(task);
            task = itemsBg.ToStateAsync("lighten");
            tasks.Add(task);
            tasks.AddRange(PlayNotSelectedItemsShiningAnimation());
            await Task.WhenAll(tasks);
            itemsBg.ToState("lighten_static");

            Helper.MakeNotSelectedItemsTouchable(items, selectedItemsValues);
        }

        /// <summary>
        /// The skulls are made untouchable before the background fades, just as the items line is.
        /// </summary>
        private async Task DisableSkullsLine()
        {
            Helper.MakeItemsTouchability(skullItems, false);
            await skullsBg.ToStateAsync("shadow");
            skullsBg.ToState("shadow_static");
        }

        private async Task ActivateSkullsLine()
        {
            PlaySound(soundPickSkull);
            await skullsBg.ToStateAsync("lighten");
            skullsBg.ToState("lighten_static");
            Helper.MakeNotSelectedItemsTouchable(skullItems, selectedSkullsValues);
        }

        /// <summary>
        /// Redraws each picked item. A winning item shows its value plus the skull values collected
        /// up to that point in the list order of SelectedItemIndexes. This method reads
        /// selectedItemsValues, so InitDataOnRestore must have filled them first.
        /// </summary>
        private void RestoreItems(Restore334Dto resDto)
        {
            // Counts the pick-a-skull items passed so far. levelAmount is the running sum of the
            // first pickASkullIndex + 1 skull values.
            var pickASkullIndex = 0;
            int levelAmount = 0;
            if (resDto.SelectedSkullValues != null)
            {
                levelAmount = resDto.SelectedSkullValues[pickASkullIndex];
            }

            if (resDto.SelectedItemIndexes != null)
            {
                foreach (int itemIndex in resDto.SelectedItemIndexes)
                {
                    var item = items[itemIndex];
                    var itemBtn = item.Item;
                    // For example, with SelectedSkullValues [3, 2] and picks A = 5, B = -1, C = 4:
                    // A shows 8, B shows pick-a-skull, and C shows 4 + 3 + 2 = 9.
                    if (selectedItemsValues[itemIndex] > 0)
                    {
                        itemBtn.IsTouchable = false;
                        var total = selectedItemsValues[itemIndex] + levelAmount;
                        itemBtn.ChangeText(total);
                        itemBtn.ToState("static_win");
                    }
                    else
                    {
                        // Any value not above zero moves on to the next skull and adds its value
                        // to the sum used by later items.
                        pickASkullIndex++;
                        if (pickASkullIndex < resDto.SelectedSkullValues.Count)
                        {
                            levelAmount += resDto.SelectedSkullValues[pickASkullIndex];
                        }

                        itemBtn.IsTouchable = false;
                        itemBtn.ToState("static_pick_a_skull");
                    }
                }
            }
        }

        /// <summary>
        /// A picked skull shows its value in a static win state. An unpicked skull is raised if
        /// play resumes on the skull level and disabled otherwise.
        /// </summary>
        private void RestoreSkullItems(int level)
        {
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                var item = skullItems[i];
                var itemBtn = item.Item;
                if (selectedSkullsValues[i] > 0)
                {
                    itemBtn.IsTouchable = false;
                    itemBtn.ChangeText(selectedSkullsValues[i]);
                    itemBtn.ToState("static_win");
                }
                else
                {
                    var dim = level == BonusLevelPickSkull ? "up" : "dis";
                    itemBtn.ToState(dim);
                }
            }
           
        }

        /// <summary>
        /// Index and value lists are paired by position. For example, SelectedSkullIndexes [2] with
        /// SelectedSkullValues [3] sets selectedSkullsValues[2] to 3. Slots not listed are left
        /// unchanged.
        /// </summary>
        private void InitDataOnRestore(Restore334Dto restoreDto)
        {
            bonusLevel = restoreDto.BonusLevel;
            bonusLevelHasChanged = false;

            if (restoreDto.SelectedSkullIndexes != null)
            {
                for (int i = 0; i < restoreDto.SelectedSkullIndexes.Count; i++)
                {
                    var skullIndex = restoreDto.SelectedSkullIndexes[i];
                    var skullValue = restoreDto.SelectedSkullValues[i];
                    selectedSkullsValues[skullIndex] = skullValue;
                }
            }

            if (restoreDto.SelectedItemIndexes != null)
            {
                for (int i = 0; i < restoreDto.SelectedItemIndexes.Count; i++)
                {
                    var itemIndex = restoreDto.SelectedItemIndexes[i];
                    var itemValue = restoreDto.SelectedItemValues[i];
                    selectedItemsValues[itemIndex] = itemValue;
                }
            }
        }

        /// <summary>
        /// Shows the item's own value, then plays the button's win state and the shared win effect
        /// together. Afterwards the effect is turned off and detached so the next animation can
        /// reuse it.
        /// </summary>
        async Task PlayItemWinAnimation(int itemIndex, long value)
        {
            var item = items[itemIndex];
            var itemBtn = item.Item;

            itemBtn.ChangeText(value);

            var animHolder = itemBtn.FindById<SceneObject>("anim_holder");

            animHolder.AddChildWithId(itemWinEffect, "item_win_effect");

            PlaySound(soundWinItem);

            var tasks = new List<Task>();
            var task = itemBtn.ToStateAsync("win");
            tasks.Add(task);

            task = itemWinEffect.ToStateAsync("play");
            tasks.Add(task);
            await Task.WhenAll(tasks);

            itemWinEffect.ToState("off");
            animHolder.RemoveChildById("item_win_effect");
        }

        /// <summary>
        /// Works like the win animation, but uses the lose state and the shared lose effect. The
        /// button's text is not changed.
        /// </summary>
        private async Task PlayItemLoseAnimation(int itemIndex)
        {
            var item = items[itemIndex];
            var itemBtn = item.Item;
            
            var animHolder = itemBtn.FindById<SceneObject>("anim_holder");

            animHolder.AddChildWithId(itemLoseEffect, "item_lose_effect");

            PlaySound(soundLoseItem);

            var tasks = new List<Task>();
            var task = itemBtn.ToStateAsync("lose");
            tasks.Add(task);

            task = itemLoseEffect.ToStateAsync("play");
            tasks.Add(task);
            await Task.WhenAll(tasks);

            itemLoseEffect.ToState("off");
            animHolder.RemoveChildById("item_lose_effect");
        }

        /// <summary>
        /// Returns the tasks without awaiting them, so ActivateItemsLine can await them together
        /// with its fade-in.
        /// </summary>
        private List<Task> PlayNotSelectedItemsShiningAnimation()
        {
            var tasks = new List<Task>();
            for (int i = 0; i < selectedItemsValues.Length; i++)
            {
                if (selectedItemsValues[i] == EmptyPlace)
                {
                    var itemBtn = items[i].Item;
                    var task = itemBtn.ToStateAsync("start_anim");
                    tasks.Add(task);
                }
            }
            return tasks;
        }

        /// <summary>
        /// Reuses the shared win effect and sound, paired with the button's pick_a_skull state.
        /// </summary>
        private async Task PlayItemPickASkullAnimation(int itemIndex)
        {
            var item = items[itemIndex];
            var itemBtn = item.Item;
            var animHolder = itemBtn.FindById<SceneObject>("anim_holder");

            animHolder.AddChildWithId(itemWinEffect, "item_win_effect");

            PlaySound(soundWinItem);

            var tasks = new List<Task>();
            var task = itemBtn.ToStateAsync("pick_a_skull");
            tasks.Add(task);

            task = itemWinEffect.ToStateAsync("play");
            tasks.Add(task);

            await Task.WhenAll(tasks);

            itemWinEffect.ToState("off");
            animHolder.RemoveChildById("item_win_effect");
        }

        /// <summary>
        /// Reveals only slots still at EmptyPlace. Skulls always use dim_win, and each item's state
        /// comes from its hidden value through GetItemDimStateByValue.
        /// </summary>
        private Task PlayDimAnimation(int[] itemsValues, int[] skullValues)
        {
            var tasks = new List<Task>();
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                if (selectedSkullsValues[i] == EmptyPlace)
                {
                    skullItems[i].Item.ChangeText(skullValues[i]);
                    var task = skullItems[i].Item.ToStateAsync("dim_win");
                    tasks.Add(task);
                }
            }

            for (int i = 0; i < selectedItemsValues.Length; i++)
            {
                if (selectedItemsValues[i] == EmptyPlace)
                {
                    items[i].Item.ChangeText(itemsValues[i]);
                    var dim = GetItemDimStateByValue(itemsValues[i]);
                    var task = items[i].Item.ToStateAsync(dim);
                    tasks.Add(task);
                }
            }
            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Every skull picked so far sends its star from its pin center to the target item. Once
        /// all stars land, the item shows its own value plus the sum of those skull values.
        /// </summary>
        private async Task PlayFlyStarsAnimation(int flyToIndex)
        {
            var skullsToFly = new List<int>();
            int addedPrize = 0;
            // For example, picked skulls worth 3 and 2 give addedPrize 5.
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                if (selectedSkullsValues[i] != EmptyPlace)
                {
                    skullsToFly.Add(i);
                    addedPrize += selectedSkullsValues[i];
                }
            }

            var tasks = new List<Task>();
            foreach (int skull in skullsToFly)
            {
                // All stars are set to play before any of them starts moving.
                StateHelpers.ToState(flyStars[skull], "play");
            }

            foreach (int skullIndex in skullsToFly)
            {
                // The duration is computed separately for each skull from its pin center and the
                // target item's pin center.
                int duration = Helper.CalcDuration(skullPinCenters[skullIndex], itemPinCenters[flyToIndex]);

                var task = flyStars[skullIndex].MoveAsync(itemPinCenters[flyToIndex], duration, skullPinCenters[skullIndex]);
                tasks.Add(task);
            }

            PlaySound(soundStars);
            await Task.WhenAll(tasks);

            foreach (int skull in skullsToFly)
            {
                StateHelpers.ToState(flyStars[skull], "off");
            }

            // For example, an item value of 5 plus addedPrize 5 displays 10. selectedItemsValues
            // itself keeps only the item's own value.
            var value = selectedItemsValues[flyToIndex] + addedPrize;
            items[flyToIndex].Item.ChangeText(value);
            await items[flyToIndex].Item.ToStateAsync("anim_win");
        }

        /// <summary>
        /// Shows the skull's value and plays the skull win sound alongside its win state.
        /// </summary>
        async Task PlaySkullWinAnimation(int itemIndex, long value)
        {
            var item = skullItems[itemIndex];
            var itemBtn = item.Item;

            itemBtn.ChangeText(value);
            PlaySound(soundSkullWin);
            await itemBtn.ToStateAsync("win");
        }

        /// <summary>
        /// After a skull win, every skull still at EmptyPlace is disabled. PlaySkullEnableAnimation
        /// raises the same set when a pick-a-skull item sends play back to the skulls.
        /// </summary>
        private Task PlaySkullDisableAnimation()
        {
            var tasks = new List<Task>();
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                if (selectedSkullsValues[i] == EmptyPlace)
                {
                    var task = skullItems[i].Item.ToStateAsync("dis");
                    tasks.Add(task);
                }
            }
            return Task.WhenAll(tasks);
        }

        private Task PlaySkullEnableAnimation()
        {
            var tasks = new List<Task>();
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                if (selectedSkullsValues[i] == EmptyPlace)
                {
                    var task = skullItems[i].Item.ToStateAsync("up");
                    tasks.Add(task);
                }
            }
            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Sets unpicked skulls to static_skull. It is called after the picked skull's value is
        /// stored, so that skull is left as it is.
        /// </summary>
        private void HideSkullsBeam()
        {
            for (int i = 0; i < selectedSkullsValues.Length; i++)
            {
                if (selectedSkullsValues[i] == EmptyPlace)
                {
                    skullItems[i].Item.ToState("static_skull");
                }
            }
        }

        private void PickASkullAnim()
        {
            txtTopPanel.ToState("pick_skull_anim");
        }

        /// <summary>
        /// Returns null for any level other than 0 or 1.
        /// </summary>
        private Selection GetSelectionItem(int bLevel)
        {
            Selection selection = null;
            if (bLevel == BonusLevelPickSkull)
            {
                selection = skullSelection;
            }
            else if (bLevel == BonusLevelPickItem)
            {
                selection = itemSelection;
            }
            return selection;
        }

        /// <summary>
        /// Maps an unpicked item's hidden value to its reveal state: positive is dim_win, negative
        /// is dim_pick_a_skull, and zero is dim_lose.
        /// </summary>
        private string GetItemDimStateByValue(int value)
        {
            if (value > 0)
            {
                return "dim_win";
            }
            if (value < 0)
            {
                return "dim_pick_a_skull";
            }
            return "dim_lose";
        }

        public void TurnOffBackgroundMusic()
        {
            soundBg.ToState("off");
        }

        /// <summary>
        /// Stopping the sound first restarts one that is already playing. A null sound, which
        /// GetSelectionSound returns for an unknown level, is skipped.
        /// </summary>
        private void PlaySound(SceneObject sound)
        {
            if (sound != null)
            {
                sound.ToState("off");
                sound.ToState("play");
            }
        }

        /// <summary>
        /// The selection sound depends on the level the pick was made on.
        /// </summary>
        private SceneObject GetSelectionSound(int bLevel)
        {
            SceneObject sound = null;
            if (bLevel == BonusLevelPickSkull)
            {
                sound = soundDownSkull;
            }
            else if (bLevel == BonusLevelPickItem)
            {
                sound = soundDownItem;
            }
            return sound;
        }

        /// <summary>
        /// The level the next pick is made on. It is updated from each dto whose LevelAmount is not
        /// zero.
        /// </summary>
        private int bonusLevel;
        private bool bonusLevelHasChanged;
        /// <summary>
        /// Set when a dto reports IsFinished. It is checked at the end of each loop pass.
        /// </summary>
        private bool bonusFinished;
        /// <summary>
        /// Set by OnRestore and cleared by Init. When set, WaitForResult skips the intro.
        /// </summary>
        private bool restoreMode;

    }
}
