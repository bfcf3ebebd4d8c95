/**
 * GameEvent: the ride has reached its end.
 */
public struct GameFinishedEvent
{
}
