// Stand-in of the SunShafts image effect component (from the engine's standard image effects): draws nothing.
using UnityEngine;

public class SunShafts : MonoBehaviour
{
}
