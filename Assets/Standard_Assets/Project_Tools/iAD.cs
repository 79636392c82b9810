/*
 * Declares iAD, an empty MonoBehaviour in GameFundamentals.
 */
using UnityEngine;

namespace GameFundamentals
{
    public class iAD : MonoBehaviour
    {
    }
}
