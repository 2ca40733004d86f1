/// <summary>
/// Values start at 1, so a default value of 0 matches no named member; OneWeek is 4.
/// </summary>
enum PushNotification
{
    Tui = 1, 
    OneDay = 2,
    ThreeDay = 3,
    OneWeek = 4,
}
