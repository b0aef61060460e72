using System;
using System.Collections.Generic;

/// <summary>
/// The event bus the windows and the session handlers talk through. Listeners are kept per int
/// event id (the handlers often broadcast the cmd number of the reply they read); a broadcast calls,
/// in the order they were added, every listener of that id that takes the same arguments. Listeners
/// of another argument shape under the same id are not called, and an id with no listener does
/// nothing.
/// </summary>
public static class Messenger
{
    private static MessengerTable eventTable = new MessengerTable();

    public static void AddListener(int eventType, Callback handler)
    {
        eventTable.Add(eventType, handler);
    }

    public static void AddListener<T>(int eventType, Callback<T> handler)
    {
        eventTable.Add(eventType, handler);
    }

    public static void AddListener<T, U>(int eventType, Callback<T, U> handler)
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

    public static void RemoveListener<T, U>(int eventType, Callback<T, U> handler)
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

    public static void Broadcast<T, U>(int eventType, T arg1, U arg2)
    {
        eventTable.Broadcast(eventType, arg1, arg2);
    }
}

/// <summary>
/// The listener lists behind Messenger and BeginnersGuideMessenger. A broadcast walks a copy of the
/// list, so a listener that adds or removes listeners while it is called changes only later
/// broadcasts.
/// </summary>
public class MessengerTable
{
    private Dictionary<int, List<Delegate>> listeners = new Dictionary<int, List<Delegate>>();

    public void Add(int eventType, Delegate handler)
    {
        if (handler == null)
        {
            return;
        }
        lock (listeners)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(eventType, out list))
            {
                list = new List<Delegate>();
                listeners.Add(eventType, list);
            }
            list.Add(handler);
        }
    }

    /// <summary>
    /// Removes one registration of this handler (the latest, as Delegate.Remove does); the other
    /// listeners of the id stay.
    /// </summary>
    public void Remove(int eventType, Delegate handler)
    {
        lock (listeners)
        {
            List<Delegate> list;
            if (handler == null || !listeners.TryGetValue(eventType, out list))
            {
                return;
            }
            int index = list.LastIndexOf(handler);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            if (list.Count == 0)
            {
                listeners.Remove(eventType);
            }
        }
    }

    public void Broadcast(int eventType)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Callback callback = d as Callback;
            if (callback != null)
            {
                callback();
            }
        }
    }

    public void Broadcast<T>(int eventType, T arg1)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                callback(arg1);
            }
        }
    }

    public void Broadcast<T, U>(int eventType, T arg1, U arg2)
    {
        foreach (Delegate d in GetListeners(eventType))
        {
            Callback<T, U> callback = d as Callback<T, U>;
            if (callback != null)
            {
                callback(arg1, arg2);
            }
        }
    }

    private Delegate[] GetListeners(int eventType)
    {
        lock (listeners)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(eventType, out list))
            {
                return new Delegate[0];
            }
            return list.ToArray();
        }
    }
}
