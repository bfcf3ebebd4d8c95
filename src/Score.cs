/*
 * Computes the player's score from tracker counts, achieved mission goals, a one-time post bonus
 * and accumulated death penalties. The score is recalculated on each read, and each death
 * subtracts a tenth of the score at that moment from all later totals.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public static readonly SecureInt elfDodgePenalty = 75;
	public static readonly SecureInt orcKillPoints = 125;
	public static readonly SecureInt assistKillPoints = 375;
	public static readonly SecureInt postBonusPoints = 500;

	private static SecureFloat deathPercentageDeduction = 0.1f;

	public SecureInt score
	{
		// Example: 4 kills (500), an achieved 200-point goal, 1 assist (375), no post bonus, 30
		// death penalty and 2 dodged shots (150) give 500+200+375-30-150 = 895; a negative total
		// is clamped to 0.
		get { return Mathf.Max(0, baseScore + goalScore + assistTracker.assistCount * assistKillPoints + postBonus - deathPenalty - (elfDodgePenalty * dodgeTracker.shotsDodged)); }
	}
	
	public SecureInt baseScore
	{
		get { return orcKillPoints * killTracker.killCount; }
	}
	
	public SecureInt goalScore
	{
		get
		{
			SecureInt scoreBonus = 0;
			foreach (MissionGoal<MissionType> g in GoalManager.currentGoals)
			{
				if (g.achieved)
					scoreBonus += g.reward;
			}
			return scoreBonus;
		}
	}
	
	public SecureInt postBonus
	{
		get { return postScoreBonus ? postBonusPoints : new SecureInt(0); }
	}
		
	public static SecureInt lastDeathPenalty { get; private set; }

    private PlayerKillTracker killTracker;
	private PlayerDeathTracker deathTracker;
	private ElfDodgedPlayerTracker dodgeTracker;
	private PlayerAssistCompanionTracker assistTracker;

	private bool postScoreBonus = false;
	private SecureInt deathPenalty = 0;

    /// <summary>
    /// score must not be read before this has created the trackers.
    /// </summary>
    protected void Start()
    {
        killTracker = new PlayerKillTracker();
		deathTracker = new PlayerDeathTracker();
		dodgeTracker = new ElfDodgedPlayerTracker();
		assistTracker = new PlayerAssistCompanionTracker();

		deathTracker.onPlayerDeath += OnPlayerDeath;
    }

	public void SetPostScoreBonus()
	{
		postScoreBonus = true;
	}

	private void OnPlayerDeath(int i)
	{
		lastDeathPenalty = (int)(score * deathPercentageDeduction);
		deathPenalty += lastDeathPenalty;
	}
}
