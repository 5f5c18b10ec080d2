/*
 * Holds a static coin count, starting at 45, shared across the demo.
 */
using UnityEngine;

namespace DemoApplication
{
    public class SharedData : MonoBehaviour
    {
        public static int coinsCount = 45;
    }
}
