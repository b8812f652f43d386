/*
 * A component whose static Reset has an empty body.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour
{
    public static void Reset()
    {
    }
}
