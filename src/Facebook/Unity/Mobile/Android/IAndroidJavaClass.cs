namespace Facebook.Unity.Mobile.Android
{
    /// <summary>
    /// Contract for calling static methods by name, either to get a typed return value or to pass
    /// arguments with no return.
    /// </summary>
    internal interface IAndroidJavaClass
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
