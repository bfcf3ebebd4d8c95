/*
 * Static helpers that build colon-separated event type strings and pass them, with an optional
 * numeric value and position, to GA.API.Design.NewEvent. Free-form ids are lower-cased, so ids
 * that differ only in case produce one type. Calling ToLower on a null id throws a
 * NullReferenceException.
 */
using UnityEngine;

public static class HobbitAnalytics {

    /// <summary>
    /// The value sent with a click is the mouse position as screen percentages, not a game
    /// quantity.
    /// </summary>
    public static void TrackButtonClick(string screenId, string buttonId) {
        string type = string.Format("interface:click:{0}:{1}", screenId.ToLower(), buttonId.ToLower());
        GA.API.Design.NewEvent(type, GetMousePosition());
    }

    /// <summary>
    /// Flips y so the top of the screen is 0, then scales both axes to percent. For example, (960,
    /// 270) on 1920x1080 becomes y 810 and returns (50, 75, 0).
    /// </summary>
    static Vector3 GetMousePosition() {
        Vector3 m = Input.mousePosition;
        m.y = Screen.height - m.y;
        return new Vector3(m.x / Screen.width, m.y / Screen.height, m.z) * 100f;
    }

	/// <summary>
	/// The boolean only selects the last segment of the type; the value is the progress supplied by
	/// the caller.
	/// </summary>
	public static void TrackArrowFired(bool zoomed, float progress, Vector3 position) {
        string type = string.Format("game:combat:player:shoot:{0}", zoomed ? "zoomed" : "regular");
		GA.API.Design.NewEvent(type, progress, position);
    }

	public static void TrackEnemyHit(float progress, Vector3 position) {
		GA.API.Design.NewEvent("game:combat:orc:hit", progress, position);
	}

	public static void TrackFriendlyHit(float progress, Vector3 position) {
		GA.API.Design.NewEvent("game:combat:elf:hit", progress, position);
	}

	public static void TrackPlayerHit(float progress, Vector3 position) {
		GA.API.Design.NewEvent("game:combat:player:hit", progress, position);
	}

	public static void TrackPlayerDeath(float progress, Vector3 position) {
		GA.API.Design.NewEvent("game:combat:player:died", progress, position);
	}

	public static void TrackQuickTimeCompleted(bool won, float duration, Vector3 position) {
        string type = string.Format("game:combat:player:quicktime:{0}", won ? "won" : "lost");
        GA.API.Design.NewEvent(type, duration, position);
    }

	public static void TrackRiverBranchTaken(string forkId, string branchId, float progress, Vector3 position) {
        string type = string.Format("game:navigation:branch:{0}:{1}", forkId.ToLower(), branchId.ToLower());
        GA.API.Design.NewEvent(type, progress, position);
    }

    /// <summary>
    /// Unlike most navigation events, the value here is the player's health rather than progress.
    /// </summary>
    public static void TrackCheckpointReached(string checkpointId, float health, Vector3 position) {
        string type = string.Format("game:navigation:checkpoint:{0}", checkpointId.ToLower());
        GA.API.Design.NewEvent(type, health, position);
    }

	public static void TrackRockCollision(float damage, Vector3 position) {
		GA.API.Design.NewEvent("game:navigation:collision:rocks", damage, position);
	}

	public static void TrackPickupCollected(float health, Vector3 position) {
		GA.API.Design.NewEvent("game:navigation:pickup:health", health, position);
	}

	/// <summary>
	/// No value or position is attached; success only selects the final "complete" or "incomplete"
	/// segment.
	/// </summary>
	public static void TrackSocialAction(string actionId, bool successful) {
        string type = string.Format("social:{0}:{1}", actionId.ToLower(), successful ? "complete" : "incomplete");
        GA.API.Design.NewEvent(type);
    }

    /// <summary>
    /// Sends three separate events, one per setting, each with a fixed prefix and an enabled,
    /// disabled or quality segment.
    /// </summary>
    public static void TrackGameInit(bool fullscreen, bool audioEnabled, string qualitySetting) {
        string type = string.Format("settings:gamestart:fullscreen:{0}", fullscreen ? "enabled" : "disabled");
        GA.API.Design.NewEvent(type);

        type = string.Format("settings:gamestart:audio:{0}", audioEnabled ? "enabled" : "disabled");
        GA.API.Design.NewEvent(type);

        type = string.Format("settings:gamestart:quality:{0}", qualitySetting.ToLower());
        GA.API.Design.NewEvent(type);
    }

    public static void TrackCompanionRespawn(float distToPlayer, Vector3 position) {
        GA.API.Design.NewEvent("game:companion:respawn", distToPlayer, position);
    }

}
