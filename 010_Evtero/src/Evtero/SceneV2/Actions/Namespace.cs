namespace Evtero.SceneV2.Actions { }
