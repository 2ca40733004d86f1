// Stand-in for the Android permission plugin's event argument types; nothing raises them.
using System;

public class CheckEventArgs : EventArgs
{
}

public class ErrorEventArgs : EventArgs
{
}

public class ResultEventArgs : EventArgs
{
}
