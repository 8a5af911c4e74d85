global using SoundNode = Evtero.Scene.V3.SoundPlayerNode;
