/*
 * Runs an intro round where a drum of five text sections is spun to pick a number of attempts.
 * Start shuffles the incoming values and writes them onto the sections. WaitForResult then waits
 * for a spin button press, sends the selection through the processor and spins the drum to the
 * section holding the returned value before returning that value. A restore instead fills the drum
 * from saved sections and spins straight to the saved total, so WaitForResult skips the button.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame17.Rounds
{
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Infra;
using Common.Rounds;
using Evtero.Ext;
using NewMinigameEngine.Core;
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using NewMinigameEngine.Selections;

public class IntroRound : BaseRound
{
    private WheelItem _drum;
    private SelectionItem[] _spinButton;
    /// <summary>
    /// Holds the shuffled values in drum order, so SpinWheel can map a returned value back to its
    /// section index.
    /// </summary>
    private readonly List<int> _itemValues;
    private SceneObject _soundClick;
    private SceneObject _soundBg;
    /// <summary>
    /// Set only after a restore with a RestoreDto, which makes WaitForResult return the saved total
    /// without waiting for a press.
    /// </summary>
    private bool _isRestored;
    private int _totalAttempts;

    public IntroRound(string path)
        : base (path)
    {
        _itemValues = new List<int>();
    }

    protected override void OnInitialize()
    {
        var wheel = Scene.ById<SceneObject>("drum");
        // Sections are looked up as item_0 to item_4, so section index i lines up with drum state
        // spin_i.
        _drum = new WheelItem(Scene.ById<SceneObject>("drum"), wheel.Select<MultilineTextSceneObject>("item_{0}", Enumerable.Range(0, 5)).ToArray());
        _spinButton = new[]
        {
            new SelectionItem(Scene.ById<AbstractButton>("btn_spin")),
        };
        _soundClick = Scene.ById<SceneObject>("sound_click");
        _soundBg = Scene.ById<SceneObject>("sound_bg");
    }

    public override async Task OnRestore(DtoBase dto)
    {
        PlaySound(_soundBg);
        var restore = dto as RestoreDto;
        if (restore == null)
        {
            return;
        }
        
        foreach (var item in _spinButton)
        {
            // The button is made untouchable because the outcome is already known.
            item.Item.IsTouchable = false;
        }

        _drum.SetSectionText(restore.Sections);
        await _drum.SpinWheel(Array.IndexOf(restore.Sections, restore.TotalAttempts));

        _isRestored = true;
        _totalAttempts = restore.TotalAttempts;
    }

    public override void Start(object parameters = null)
    {
        PlaySound(_soundBg);
        if (parameters == null)
        {
            return;
        }

        var values = (int[]) parameters;
        // The shuffle runs in place before the copy, so _itemValues and the drum text share one
        // order; for example, [5,10,15] might become [15,5,10].
        ShuffleSectionValues(values);
        _itemValues.AddRange(values);
        _drum.SetSectionText(values);
    }

    public override async Task<object> WaitForResult(Processor processor)
    {
        if (!_isRestored)
        {
            await SpinWheel(processor);
        }

        _soundBg.ToState("off");
        _soundBg.DisposeIfNotNull();

        return _totalAttempts;
    }

    private async Task SpinWheel(Processor processor)
    {
        var selection = new Selection(_spinButton.Select(b => b.Item));
        var converter = new IntroConverter();
        var result = await selection.SelectionResult();

        _soundClick.ToState("off");
        _soundClick.ToState("play");
        var auction = await processor.Process<AuctionDto>(result, converter);
        // If a value appears twice, IndexOf picks its first section. For example, value 10 at
        // index 2 plays "spin_2".
        await _drum.SpinWheel(_itemValues.IndexOf(auction.Icons[auction.SelectedIndex]));

        _totalAttempts = auction.Icons[auction.SelectedIndex];
    }

    public void PlaySound(SceneObject sound)
    {
        sound.ToState("off");
        sound.ToState("play");
    }

    /// <summary>
    /// A Fisher–Yates shuffle: n walks down from the end, and each slot is swapped with a random
    /// slot at or below it. Arrays of length 0 or 1 are left unchanged.
    /// </summary>
    private void ShuffleSectionValues(int[] array)
    {
        Random random = new Random();
        int n = array.Length;
        while (n > 1)
        {
            n--;
            int k = random.Next(n + 1);
            var value = array[k];
            array[k] = array[n];
            array[n] = value;
        }
    }
}
}

namespace BRITEVEX.Machines.MiniGames.MiniGame17.Rounds
{
using Evtero.Scene;
using NewMinigameEngine.Helpers;
using System.Linq;
using System.Threading.Tasks;

public class WheelItem
{
    private readonly MultilineTextSceneObject[] _sections;
    private readonly SceneObject _drum;

    public WheelItem(SceneObject drum, MultilineTextSceneObject[] sections)
    {
        _drum = drum;
        _sections = sections;
    }

    public Task SpinWheel(int itemIndex)
    {
        return _drum.ToStateAsync(string.Format("spin_{0}", itemIndex));
    }

    public void SetSectionText(int[] values)
    {
        // Writes values[i] onto section i; any sections past the last value keep their text.
        for (int index = 0; index < values.Count(); index++)
        {
            _sections[index].ChangeText(values[index]);
        }
    }
}
}
