// The sound node of the art is SoundPlayerNode (older scenes) and SoundNode (newer callers): both names
// are the same node (Player, Play, Pause, Stop).
global using SoundNode = Evtero.Scene.V3.SoundPlayerNode;
