namespace Evtero.Core.Configuration
{
    // Imported by BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPicker.FreeSpinsPickerGameComponent, which uses no type of it.
}
