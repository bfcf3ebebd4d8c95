/**
 * GameEvent: the player's barrel struck something that damages it.
 */
public struct PlayerHitObstacleEvent
{
}
