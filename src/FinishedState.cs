/// <summary>
/// A State that becomes valid once a GameFinishedEvent arrives while it is enabled, and remains
/// valid since nothing clears the flag.
/// </summary>
public class FinishedState : State {
    private bool finished;

    protected void OnEnable() {
        GameEvents.Subscribe<GameFinishedEvent>(OnFinished);
    }

    protected void OnDisable() {
        GameEvents.Unsubscribe<GameFinishedEvent>(OnFinished);
    }

    private void OnFinished(GameFinishedEvent evt) {
        finished = true;
    }

    public override bool IsValid() {
        return finished;
    }
}
