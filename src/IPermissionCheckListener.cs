/*
 * Declares an internal listener with three check events that carry CheckEventArgs and one failure
 * event that carries ErrorEventArgs.
 */
using System;

internal interface IPermissionCheckListener
{
    event EventHandler<CheckEventArgs> OnExplain;
    event EventHandler<CheckEventArgs> OnNonExplain;
    event EventHandler<CheckEventArgs> OnAlready;
    event EventHandler<ErrorEventArgs> OnFailed;
}
