/**
 * GameEvent: a cutscene has started.
 */
public struct EnterCutsceneEvent
{
}
