using UnityEngine;

/**
 * The HUD's health bar: the player's health in front, and behind it the health before the last
 * hits, which runs down after it.
 */
public class PlayerHealthBar : HUDElement
{
	[SerializeField]
	private HealthBar healthBar;

	[SerializeField]
	private float trailSpeed = 0.5f;

	private float trail = 1;

	protected override void DrawGUI()
	{
		Entity player = Hierarchy.GetComponentWithTag<Entity>("Player");
		if (player == null)
		{
			return;
		}
		float progress = player.GetComponentInChildren<Health>().health / Health.MAX_HEALTH;
		if (Event.current.type == EventType.Repaint)
		{
			trail = Mathf.Max(progress, Mathf.MoveTowards(trail, progress, Time.deltaTime * trailSpeed));
		}
		healthBar.Draw(GUISystem.hud.health_bar, progress, trail);
	}
}
