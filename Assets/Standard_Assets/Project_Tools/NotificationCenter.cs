using System.Collections.Generic;
using UnityEngine;


/// This component is used to let other objects call a function when something else calls Post(string);
/// It uses a Dictionary object to store command-gameobject relationships for all instances.

public class NotificationCenter : MonoBehaviour
{
    private static Dictionary<string, List<GameObject>> table = new Dictionary<string, List<GameObject>>();

    public static void AddListener(string message, GameObject newListener)
    {
        if (!table.ContainsKey(message))
            table.Add(message, new List<GameObject>());
        table[message].Add(newListener);
    }

    public static void RemoveListener(string message, GameObject listener)
    {
        table[message].Remove(listener);
    }

    public static void Post(string message)
    {
        // return if message not yet in the table
        if (!table.ContainsKey(message)) return;
        // if message is defined, send the string message to all listeners
        foreach (GameObject listener in table[message])
            listener.SendMessage(message);
    }

    public static void Post(string message, object args)
    {
        // return if message not yet in the table
        if (!table.ContainsKey(message)) return;
        // if message is defined, send the string message to all listeners
        if (table.ContainsKey(message))
        {
            foreach (GameObject listener in table[message])
                listener.SendMessage(message, args);
        }
    }
}
