/**
 * GameEvent: the player confirmed leaving the game for the main menu.
 */
public struct RequestMainMenuEvent
{
}
