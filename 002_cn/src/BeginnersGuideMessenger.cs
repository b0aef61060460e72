using System;

/// <summary>
/// The beginners' guide's own event bus, kept apart from Messenger so its small ids
/// (BeginnerGuideWnd.GuideBroadcastType: 1 weak guide, 2 strong guide, 3 window shown, 4 upgrade,
/// 5 trigger guide) do not meet the game's event ids. Listeners and broadcasts work as in Messenger.
/// </summary>
public static class BeginnersGuideMessenger
{
    /// <summary> A window changed the guide's state: the strong guide (2) goes on to its next step. </summary>
    public const int BEGINNERS_STATECHANGE = 2;

    public static class BeginnersGuideMessageType
    {
        /// <summary> The strong guide (2) is told to go on, which turns its mask's collider back on. </summary>
        public const int NoticeWndEnableCollider = 2;
    }

    public enum BGQEvent
    {
        /// <summary> WndMgr shows a window; the window id goes to the guide's ui-type listener (3). </summary>
        BGQ_SHOWWND = 3,
    }

    private static MessengerTable eventTable = new MessengerTable();

    public static void AddListener(int eventType, Callback handler)
    {
        eventTable.Add(eventType, handler);
    }

    public static void AddListener<T>(int eventType, Callback<T> handler)
    {
        eventTable.Add(eventType, handler);
    }

    public static void RemoveListener(int eventType, Callback handler)
    {
        eventTable.Remove(eventType, handler);
    }

    public static void RemoveListener<T>(int eventType, Callback<T> handler)
    {
        eventTable.Remove(eventType, handler);
    }

    public static void Broadcast(int eventType)
    {
        eventTable.Broadcast(eventType);
    }

    public static void Broadcast<T>(int eventType, T arg1)
    {
        eventTable.Broadcast(eventType, arg1);
    }
}
