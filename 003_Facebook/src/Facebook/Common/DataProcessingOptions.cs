namespace Facebook.Common
{
    /// <summary>
    /// Facebook's data processing options (Limited Data Use) the app hands the SDK: with LimitedWithGeolocation the SDK
    /// limits data use and lets Facebook take the country and state from the device's location.
    /// </summary>
    public enum DataProcessingOptions
    {
        LimitedWithGeolocation,
    }
}
