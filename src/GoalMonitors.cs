/// <summary>
/// Five goal monitors, each reading a tracker against its goal's threshold. Agility and combat
/// check every frame. Agility is met when the distance since the last obstacle hit, or since
/// distance started counting, exceeds the threshold: with threshold 200 and a hit at 50, it is met
/// past 250. Combat is met when kills reach the threshold. Assist, dodger and undying check on each
/// GameFinishedEvent: assists must reach the threshold, and arrow hits or deaths must not exceed
/// it. A goal reset rebuilds the agility, combat and undying trackers, while the assist and dodger
/// resets do nothing, so their trackers keep counting.
/// </summary>
public class AgilityMonitor : GoalMonitor
{
    PlayerHitObstacleTracker obstacleTracker;
    PlayerDistanceTracker distanceTracker;

    private float lastHitDistance;
    private int lastHitCount;

    public AgilityMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        Reset();
    }

    private void Reset()
    {
        lastHitCount = 0;
        lastHitDistance = 0;
        obstacleTracker = new PlayerHitObstacleTracker();
        distanceTracker = new PlayerDistanceTracker();
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    public override void Evaluate()
    {
        if (obstacleTracker.hitObstacleCount != lastHitCount)
        {
            lastHitDistance = distanceTracker.distanceTravelled;
            lastHitCount = obstacleTracker.hitObstacleCount;
        }

        // Start keeping track of distance on First Evaluation (start of level).
        if(lastHitDistance == 0)
        {
            lastHitDistance = distanceTracker.distanceTravelled;
        }

        if ((distanceTracker.distanceTravelled - lastHitDistance) > goal.threshold)
        {
            goal.Achieve();
        }
    }
}

public class AssistMonitor : GoalMonitor
{
    PlayerAssistCompanionTracker assistTracker;

    public AssistMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        assistTracker = new PlayerAssistCompanionTracker();
        GameEvents.Subscribe<GameFinishedEvent>(OnGameFinished);

        Reset();
    }

    private void Reset()
    {
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    private void OnGameFinished(GameFinishedEvent gfe)
    {
        if(assistTracker.assistCount >= goal.threshold)
        {
            goal.Achieve();
        }
    }

    public override void Evaluate()
    {
    }
}
public class CombatMonitor : GoalMonitor
{
    PlayerKillTracker killTracker;

    public CombatMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        Reset();
    }

    private void Reset()
    {
        killTracker = new PlayerKillTracker();
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    public override void Evaluate()
    {
        if(killTracker.killCount >= goal.threshold)
        {
            goal.Achieve();
        }
    }
}

public class DodgerMonitor : GoalMonitor
{
    private PlayerHitByArrowTracker hitTracker;

    public DodgerMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        hitTracker = new PlayerHitByArrowTracker();
        GameEvents.Subscribe<GameFinishedEvent>(OnGameFinished);

        Reset();
    }

    private void Reset()
    {
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    private void OnGameFinished(GameFinishedEvent gfe)
    {
        if (hitTracker.hitCount <= goal.threshold)
        {
            goal.Achieve();
        }
    }

    public override void Evaluate()
    {
    }
}
public class UndyingMonitor : GoalMonitor
{
    private PlayerDeathTracker deathTracker;

    public UndyingMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        GameEvents.Subscribe<GameFinishedEvent>(OnGameFinished);

        Reset();
    }

    private void Reset()
    {
        deathTracker = new PlayerDeathTracker();
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    private void OnGameFinished(GameFinishedEvent gfe)
    {
        if (deathTracker.deathCount <= goal.threshold)
        {
            goal.Achieve();
        }
    }

    public override void Evaluate()
    {
    }
}
