namespace SM.Segmentation.API
{
    // values chosen: no file of the sources gives them
    public static class SagaNavigationType
    {
        public const int None = 0;
        public const int Map = 1;
        public const int MapPage = Map;
    }
}
