namespace Core.Http
{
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
        Path = QueryString,         // value chosen: no file of the sources gives it
        ParameterOrBody = WebForms,
        // value chosen: no file of the sources gives it
        Forefront = QueryString,
        // values chosen: no file of the sources gives them
        Unknown = WebForms,
        Browser = QueryString,
        Native = WebForms,
        UriLast = QueryString,
        UrlPath = QueryString,
        // values chosen: no file of the sources gives them
        In = WebForms,
        Out = QueryString,
        // values chosen: no file of the sources gives them
        EventServer = WebForms,
        RestPolls = WebForms,
    }
}
