using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// the engine's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts from an empty scene at time 0
public abstract class Scene
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    protected Scene() { Engine.Reset(); }

    // a new object with the component, its serialized fields set before it wakes, as a loaded scene does
    protected static Component Add(Type type, params object[] fields)
    {
        var go = new GameObject(type.Name);
        // The object stays inactive until the fields are set, so Awake and OnEnable see them.
        go.SetActive(false);
        var c = go.AddComponent(type);
        // Fields come as name, value pairs; an odd count throws on the last name.
        for (int i = 0; i < fields.Length; i += 2) c.Set((string)fields[i], fields[i + 1]);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// Single throws unless exactly one public method has this name and argument count; the null
    /// target means it must be static.
    /// </summary>
    protected static object Static(Type type, string method, params object[] args) =>
        type.GetMethods().Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);

    protected static Collision Hit(Vector3 relativeVelocity, Collider thisCollider, params Vector3[] points) =>
        new Collision
        {
            relativeVelocity = relativeVelocity,
            contacts = Array.ConvertAll(points, p => new ContactPoint { point = p, thisCollider = thisCollider })
        };

    /// <summary>
    /// Passes when the two vectors are less than 1e-4 apart.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-4, $"{expected} != {actual}");
}

// takes the messages that the scripts send
public class Catcher : MonoBehaviour
{
    /// <summary>
    /// Message name and argument, in the order they arrive.
    /// </summary>
    public readonly List<(string, object)> got = new List<(string, object)>();
    void OnCannonFired(GameObject ball) => got.Add(("OnCannonFired", ball));
    void OnCarDamage(float health) => got.Add(("OnCarDamage", health));
    void OnCarDetonated(GameObject car) => got.Add(("OnCarDetonated", car));
    void OnHit(object args) => got.Add(("OnHit", args));
}
