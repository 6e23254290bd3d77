/*
 * Declares an empty MonoBehaviour in the Uniduino namespace with no members of its own.
 */
using UnityEngine;

namespace Uniduino
{
    public class ArduinoBase : MonoBehaviour
    {
    }
}
