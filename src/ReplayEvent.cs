/**
 * GameEvent: the player confirmed playing the game again.
 */
public struct ReplayEvent
{
}
