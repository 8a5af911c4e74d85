namespace Evtero.InterpolateFunctions { }
