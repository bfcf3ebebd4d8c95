/// <summary>
/// Categories of mission, with combat as the zero default value.
/// </summary>
public enum MissionType
{
    combat,
    agility,
    marksman,
    assist,
    dodger,
    undying
}
