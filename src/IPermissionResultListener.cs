using System;

/// <summary>
/// Internal listener with a single OnResult event that carries ResultEventArgs.
/// </summary>
internal interface IPermissionResultListener
{
    event EventHandler<ResultEventArgs> OnResult;
}
