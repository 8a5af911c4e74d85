/*
 * Drives the shaker-picking minigame view. The constructor creates one shaker scene per configured
 * count and wires its clicks. It also starts a timer that makes the shakers begin blinking one per
 * tick. A click disables every shaker and raises ShakerClicked. The owner then calls GameOver,
 * which reveals the won shaker through ProcessSpin, deals the lost cocktails onto the remaining
 * shakers in order, and shows the finish popup. Only after that popup fades in does the back
 * button act as a collect without sharing. WithShareValueHolder is optional. Disposal unhooks the
 * view events, stops the timer and releases the animator and the decorator.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.AnimationUtils.NState;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Unit = Evtero.Unit;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;

#endregion

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
    [UsedImplicitly]
    public class DrinkOnUsPresenter : PresenterBase<IDrinkOnUsView>
    {
        /// <summary>
        /// Both events start with empty handlers, so they can be raised with no subscribers without
        /// a null check.
        /// </summary>
        public event Action<int> ShakerClicked = (a) => { };
        public event Action<bool> CollectClicked = (a) => { };

        /// <summary>
        /// Tick interval for the blink timer; each tick starts one more shaker blinking.
        /// </summary>
        private const int StartBlinkingInterval = 400;

        public readonly BalanceIndicationAnimator BalanceIndicationAnimator;
        private readonly ShakerScene[] _shakers;
        private readonly GameTimer _timer;
        private readonly int _shakersCount;
        /// <summary>
        /// Won slot indexes, kept so GetLoseIndexes can return the slots still free for lost
        /// cocktails.
        /// </summary>
        private readonly List<int> _wonIndexes = new List<int>();

        private IDrinkOnUsSettings _settings;
        private int _currentShaker;

        private CheckBoxStateDecorator _checkBoxStateDecorator;
        /// <summary>
        /// Becomes true only after the finish popup has faded in; it gates the back button.
        /// </summary>
        public bool CanCancel;

        public DrinkOnUsPresenter(
            [NotNull] PresenterParameters parameters,
            [NotNull] Model.DrinkOnUsSettingsFactory settingsFactory,
            [NotNull] SYDENOR.Common.View.UIFactory uiFactory,
            [NotNull] BalanceIndicationSettings balanceIndicationSettings,
            [NotNull] Game game) : base(parameters)
        {
            _settings = settingsFactory.Active;
            _shakersCount = _settings.ShakersCount;
            _shakers = new ShakerScene[_settings.ShakersCount];
            for (int i = 0; i < _settings.ShakersCount; i++)
            {
                var shaker = uiFactory.Create<ShakerScene, MultiSceneResourceAttribute>(true,
                    _settings.SceneTag);

                View.AddShaker(i, shaker);

                var index = i;
                shaker.Index = index;
                // StartGlow receives the one-based position, so the first shaker gets 1.
                shaker.StartGlow(index + 1);
                shaker.Clicked += OnShakerClickedInternal;

                if (_settings.NewDesignEnabled)
                {
                    // With the new design, a finished shaker animation re-enables every shaker not
                    // yet selected and then marks this one as selected. Because the re-enable loop
                    // runs first, this shaker is briefly enabled and then disabled again by the
                    // lines below.
                    shaker.OnShakerAnimationFinished += () =>
                    {
                        View.PlayLucyAnimIdle();

                        foreach (var s in _shakers)
                        {
                            if (!s.HasAlreadySelected)
                            {
                                s.Enable();
                            }
                        }
                        shaker.HasAlreadySelected = true;
                        shaker.Disable();
                    };
                }

                _shakers[i] = shaker;
            }

            // Collect reports whether the share checkbox is checked at the moment of the click.
            View.OnCollectClicked += () => CollectClicked(View.ShareCheckBoxNode.Checked);

            View.OnBackButtonClicked += OnBackButton;

            View.Disposing += OnDisposing;
            View.Opened += OnShow;

            BalanceIndicationAnimator = new BalanceIndicationAnimator(
                balanceIndicationSettings,
                BalanceIndicationScreen.DrinksOnUs,
                View.Content as ControlNode,
                View,
                animateWithExchangingSupport: true);

            // The timer is advanced by the game's frame pulse.
            _timer = new GameTimer(StartBlinkingInterval, game.FramePulse);
            _timer.Elapsed += TimerOnElapsed;

            _currentShaker = 0;
            _timer.Start();

            View.PlayLucyAnimIdle();
        }

        private void OnShakerClickedInternal(int index)
        {
            OnShakerClicked(index);
        }

        public DrinkOnUsPresenter WithShareValueHolder(SettingProperty<bool> shareValueHolder)
        {
            _checkBoxStateDecorator = new CheckBoxStateDecorator(shareValueHolder, View.ShareCheckBoxNode);
            return this;
        }

        public void WithCocktailsInfo(CocktailInfo[] wonCocktails, CocktailInfo[] lostCocktails, 
            Func<long, CocktailTypes> cocktailTypeConverter)
        {
            // Cocktail ids are one-based while view slots are zero-based, so cocktailId 1 sets the
            // text of slot 0.
            foreach (var wonCocktail in wonCocktails)
            {
                View.SetMultiplierText(wonCocktail.cocktailId - 1,
                    wonCocktail.multiplier.ToCommaSeparatedStringWithFractional());
            }

            foreach (var lostCocktail in lostCocktails)
            {
                View.SetMultiplierText(lostCocktail.cocktailId - 1,
                    lostCocktail.multiplier.ToCommaSeparatedStringWithFractional());
            }
        }

        public void ProcessSpin(CoctailInfoWrapper winCocktailWrapper, int selectedIndex, CocktailTypes winCocktailType,
          double coins, bool isShareEnabled)
        {
            double multiplier = winCocktailWrapper.Cocktail.multiplier;
            bool extraCocktail = winCocktailWrapper.Cocktail.extraCocktail;
            _shakers[selectedIndex].Win(winCocktailType, multiplier, extraCocktail);
            // track win index
            _wonIndexes.Add(selectedIndex);
        }

        /// <summary>
        /// With 3 shakers and slot 1 won, this returns [0, 2].
        /// </summary>
        private List<int> GetLoseIndexes()
        {
            // return all indexes which were not won
            return Enumerable.Range(0, _settings.ShakersCount).Where(p => !_wonIndexes.Contains(p)).ToList();
        }

        internal void GameOver(Dictionary<CocktailType, List<CoctailInfoWrapper>> cocktails, CoctailInfoWrapper winCocktailWrapper, 
            int selectedIndex, CocktailTypes winCocktailType, double coins, bool isShareEnabled)
        {
            // Unhooking the clicks stops any further picks once the result is being shown.
            foreach (var shaker in _shakers)
            {
                shaker.Clicked -= OnShakerClickedInternal;
            }
            ProcessSpin(winCocktailWrapper, selectedIndex, winCocktailType, coins, isShareEnabled);
            var loseIndexes = GetLoseIndexes();
            // The index starts at -1 so the first increment gives 0. The nth lost cocktail goes to
            // the nth free slot. The cocktails dictionary must contain a Lose entry, and that
            // entry must hold no more items than there are free slots.
            var index = -1;
            foreach (var cocktailInfoWrapper in cocktails[CocktailType.Lose])
            {
                index++;
                var multiplier = cocktailInfoWrapper.Cocktail.multiplier;
                _shakers[loseIndexes[index]].Lose(multiplier, cocktailInfoWrapper.Cocktail.extraCocktail);
            }

            View.PlayShowPopupAnim();
            View.SetCoinsAmount(coins.ToCommaSeparatedString());
            View.SetupWinCocktails(CocktailTypesExt.ToState(winCocktailType));
            // When sharing is off, the checkbox is hidden and unchecked, so Collect then reports
            // false.
            if (!isShareEnabled)
            {
                var shareCheckBoxNode = View.ShareCheckBoxNode;
                shareCheckBoxNode.Hidden = true;
                shareCheckBoxNode.Checked = false;
            }

            // The finish sounds and cancel permission wait for the popup fade-in to complete.
            View.OnFinishPopupFadeIn += () =>
            {
                PlayFinishSounds(winCocktailType);
                CanCancel = true;
            };
        }

        private void OnBackButton()
        {
            // Before the popup is ready, back presses are ignored; afterwards they collect without
            // sharing.
            if (CanCancel)
                CollectClicked(false);
        }

        private void OnDisposing()
        {
            View.OnBackButtonClicked -= OnBackButton;
            View.Disposing -= OnDisposing;
            View.Opened -= OnShow;

            StopTimer();
            BalanceIndicationAnimator.Dispose();
            // The decorator only exists if WithShareValueHolder was called, hence the
            // null-tolerant dispose.
            _checkBoxStateDecorator.DisposeIfNotNull();
        }

        private void TimerOnElapsed()
        {
            // With 3 shakers, ticks 1 to 3 start shakers 0 to 2 blinking, and tick 4 stops the
            // timer.
            if (_currentShaker < _shakersCount)
            {
                _shakers[_currentShaker++].StartBlink();
                return;
            }

            StopTimer();
        }

        /// <summary>
        /// Reached from both the final tick and disposal; removing the handler twice does nothing
        /// more in C#.
        /// </summary>
        private void StopTimer()
        {
            _timer.Stop();
            _timer.Elapsed -= TimerOnElapsed;
        }

        private void OnShakerClicked(int index)
        {
            // Every shaker is disabled so only one pick registers until the owner reacts to
            // ShakerClicked.
            foreach (var shaker in _shakers)
            {
                shaker.Disable();
            }
            View.PlayLucyAnimAction();
            ShakerClicked(index);
        }

        public void OnShow()
        {
            // Resyncs the checkbox with the stored share value each time the view opens, when a
            // decorator exists.
            _checkBoxStateDecorator?.UpdateCheckBoxState();
        }

        private void PlayFinishSounds(CocktailTypes type)
        {
            // Maps the cocktail to a low, medium or big win track; types not listed play no finish
            // music.
            switch (type)
            {
                case CocktailTypes.BloodyMary:
                case CocktailTypes.WhiteRussian:
                case CocktailTypes.CubaLibre:
                case CocktailTypes.Daiquiri:
                    View.PlayMusicLowWin();
                    break;
                case CocktailTypes.LongIsland:
                case CocktailTypes.Margarita:
                    View.PlayMusicMediumWin();
                    break;
                case CocktailTypes.PinaColada:
                    View.PlayMusicBigWin();
                    break;
            }
        }
    }
}
