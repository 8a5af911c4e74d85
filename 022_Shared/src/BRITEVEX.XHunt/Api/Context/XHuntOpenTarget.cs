namespace BRITEVEX.XHunt.Api.Context
{
    // The XHunt screen to open: its arena (the default), the story onboarding, the challenge or the quest editor
    // (the in-app messages' OpenXHuntQuestStory/Challenge/Editor actions).
    // Values chosen: no file of the first commit gives them.
    public enum XHuntOpenTarget
    {
        Arena,
        Onboarding,
        Challenge,
        Editor
    }
}
