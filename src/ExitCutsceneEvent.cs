/**
 * GameEvent: a cutscene has ended.
 */
public struct ExitCutsceneEvent
{
}
