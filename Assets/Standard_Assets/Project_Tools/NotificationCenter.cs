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
        List<GameObject> l = table[message];
        l.Add(newListener);
    }

    public static void RemoveListener(string message, GameObject listener)
    {
        List<GameObject> l = table[message];
        l.Remove(listener);
    }

    public static void Post(string message)
    {
        // return if message not yet in the table
        if (!table.ContainsKey(message)) return;
        // if message is defined, send the string message to all listeners
        List<GameObject> l = table[message];
        foreach (GameObject g in l)
            g.SendMessage(message);
    }

    public static void Post(string message, object args)
    {
        // return if message not yet in the table
        if (!table.ContainsKey(message)) return;
        // if message is defined, send the string message to all listeners
        if (table.ContainsKey(message))
        {
            List<GameObject> l = table[message];
            foreach (GameObject g in l)
                g.SendMessage(message, args);
        }
    }
}
