namespace Core.Http
{
    /// <summary>Where a POST request's fields go: in a form-encoded body, or in the query string of the URI (GET always uses the query string).</summary>
    public enum RequestPlacement
    {
        WebForms,
        QueryString,
        Body = WebForms,
        BODY = WebForms,
        Data = WebForms,
        Query = QueryString,
        Uri = QueryString,
        Default = WebForms,
        InBody = WebForms,
        InUrl = QueryString,
        Path = QueryString,         // WelcomeBonusApi: the data is in the address (its path); value chosen: no file of the first commit gives it
        ParameterOrBody = WebForms, // in the query for GET, in the body otherwise: HttpRequest's rule for WebForms
        // SlotoClubApi, PromoCodeApi, UiConfigurationApi: the fields up front, in the address (the config's cache-busting rnd).
        // value chosen: no file of the first commit gives it
        Forefront = QueryString,
        // Other versions' names, each the placement its callers' requests take (values chosen: no file of the first commit
        // gives them): the data saver's .do routes post a form (GiftAfterPurchaseTutorialApi: Unknown); the time bonuses'
        // reads are GETs in the address (Browser) and their collects post a form (Native); the event config is read by a GET
        // (EventConfigLoader: UriLast); the jackpot's ids are in the address (JackpotApi: UrlPath, as Path).
        Unknown = WebForms,
        Browser = QueryString,
        Native = WebForms,
        UriLast = QueryString,
        UrlPath = QueryString,
        // The legacy bonus API's names (BonusApi): its .do commands post their fields in a form (In), its reads of the
        // bonus settings and the time bonuses' info carry them in the address (Out). values chosen: no file of the first commit gives them
        In = WebForms,
        Out = QueryString,
        // The ace machine's state and spin requests (MachineApi: a form-encoded body) and the choose-promo polls (ChoosePromoApi:
        // GETs of a poll, a POST of the choice): each takes WebForms' rule, the query for GET and the body otherwise.
        // values chosen: no file of the first commit gives them
        EventServer = WebForms,
        RestPolls = WebForms,
    }
}
