namespace Facebook.Unity
{
    /// <summary>
    /// Three request verbs: GET is 0, POST 1 and DELETE 2.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }
}
