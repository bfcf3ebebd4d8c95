/*
 * Judges the marksman goal once per GameFinishedEvent against the accuracy tracker, and a goal
 * reset swaps in a fresh tracker.
 */
using System;

public class MarksmanMonitor : GoalMonitor
{
    PlayerAccuracyTracker accuracyTracker;

    public MarksmanMonitor(MissionGoal<MissionType> goal)
    {
        this.goal = goal;

        GameEvents.Subscribe<GameFinishedEvent>(OnGameFinished);

        Reset();
    }

    private void Reset()
    {
        accuracyTracker = new PlayerAccuracyTracker();
    }

    protected override void OnGoalReset()
    {
        Reset();
    }

    private void OnGameFinished(GameFinishedEvent gfe)
    {
        // Accuracy is multiplied by 100 before the comparison, so an accuracy of 0.72 gives 72 and
        // meets a threshold of 70.
        if((accuracyTracker.accuracy * 100) >= goal.threshold)
        {
            goal.Achieve();
        }
    }

    public override void Evaluate()
    {
    }
}
