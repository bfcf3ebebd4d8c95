/*
 * Leaderboard entry that takes its score by parsing the game data's score field as text, so a
 * non-numeric value throws.
 */
using System.Collections;
using UnityEngine;

public class HobbitLeaderboardEntry : Leaderboard.Entry
{
  public int score
  {
    get;
    private set;
  }
  
  protected override void LoadData(Hashtable gameData)
  {
      score = int.Parse(gameData["score"].ToString());
  }
}
