/**
 * GameEvent: the player is in place and the ride starts.
 */
public struct GameStartedEvent
{
}
