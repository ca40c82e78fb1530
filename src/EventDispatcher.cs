/*
 * Keeps a static table from event type to handlers, each tagged with the receiver that added it.
 * Firing runs a type's handlers in the order added, over a copy, so a handler may add or remove
 * handlers mid-fire and the change applies from the next fire. Adding twice calls twice, an
 * unknown type does nothing, and CleanSelfEventHanler strips a receiver's handlers from every type
 * by reference.
 */
using System;
using System.Collections.Generic;

public class EventReceiver
{
    public interface IEventReceiver
    {
    }
}

public class FloatEventParameters
{
    public float value;

    public FloatEventParameters(float value)
    {
        this.value = value;
    }
}

/// <summary>
/// Hands each event to the handlers added for its type, and drops a receiver's handlers on request.
/// </summary>
public static class EventDispatcher
{
    private class Handler
    {
        public EventReceiver.IEventReceiver receiver;
        public Action<object> action;
    }

    private static Dictionary<EventMessageType, List<Handler>> _handlers = new Dictionary<EventMessageType, List<Handler>>();

    public static void AddEventHandler(EventMessageType type, EventReceiver.IEventReceiver receiver, Action<object> action)
    {
        if (!_handlers.ContainsKey(type))
        {
            _handlers[type] = new List<Handler>();
        }
        _handlers[type].Add(new Handler { receiver = receiver, action = action });
    }

    public static void FireEventHandler(EventMessageType type, object param)
    {
        List<Handler> handlers;
        if (_handlers.TryGetValue(type, out handlers))
        {
            foreach (Handler handler in handlers.ToArray())
            {
                handler.action(param);
            }
        }
    }

    public static void CleanSelfEventHanler(EventReceiver.IEventReceiver receiver)
    {
        foreach (List<Handler> handlers in _handlers.Values)
        {
            handlers.RemoveAll(handler => handler.receiver == receiver);
        }
    }
}
