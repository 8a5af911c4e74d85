// The scene readers of ContentV2 (ContentManagerWraper) name the engine's content manager by its other version's name,
// AbstractContentManager; in this build that is Evtero.Content.ContentManager.
global using AbstractContentManager = Evtero.Content.ContentManager;
