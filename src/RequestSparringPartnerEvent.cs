/*
 * Event payload carrying the Unity Transform of the object making the request.
 */
using UnityEngine;

public struct RequestSparringPartnerEvent
{
    public Transform Sender;
}
