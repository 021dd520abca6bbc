using System;
using System.Collections.Generic;

/// <summary>
/// Named messages: a broadcast calls every listener added for its name and not yet removed.
/// </summary>
public static class Messenger {
    private static Dictionary<string, Callback> listeners = new Dictionary<string, Callback>();

    public static void AddListener(string eventType, Callback handler) {
        Callback callbacks;
        listeners.TryGetValue(eventType, out callbacks);
        listeners[eventType] = callbacks + handler;
    }

    public static void RemoveListener(string eventType, Callback handler) {
        Callback callbacks;
        if (listeners.TryGetValue(eventType, out callbacks)) {
            listeners[eventType] = callbacks - handler;
        }
    }

    /// <summary>
    /// With REQUIRE_LISTENER, a message that nobody listens to is an error.
    /// </summary>
    public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.DONT_REQUIRE_LISTENER) {
        Callback callbacks;
        listeners.TryGetValue(eventType, out callbacks);
        if (callbacks != null) {
            callbacks();
        } else if (mode == MessengerMode.REQUIRE_LISTENER) {
            throw new InvalidOperationException("No listener for the message " + eventType);
        }
    }
}
