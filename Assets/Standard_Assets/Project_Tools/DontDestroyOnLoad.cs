using UnityEngine;


/// Notes:
/// As soon as DontDestroyOnLoad is called, the GameObject (including any components that it may have)
/// will persist through subsequent scene loads.

public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake()
    {
        // Unity applies this only to root objects, so this component must sit on one.
        DontDestroyOnLoad(gameObject);
    }
}
