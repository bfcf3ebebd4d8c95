using UnityEngine;

public class Init : MonoBehaviour
{

}
