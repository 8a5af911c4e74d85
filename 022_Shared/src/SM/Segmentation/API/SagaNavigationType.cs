namespace SM.Segmentation.API
{
    // How the Saga (adventures) feature is entered, as SagaNavigationParameters.NavigationType carries it over the
    // event bus (an int field: callers assign these directly and compare the answer with them). None: no Saga
    // navigation for the player; Map: the adventure map (MapPage is the deeplink's name for it).
    // Values chosen: no file of the first commit gives them.
    public static class SagaNavigationType
    {
        public const int None = 0;
        public const int Map = 1;
        public const int MapPage = Map;
    }
}
