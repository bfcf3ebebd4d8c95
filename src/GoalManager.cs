/*
 * Downloads the goal catalogue from the web API and hands out random sets of goals whose mission
 * types all differ. The download coroutine fills the instance's goal list and gives each goal its
 * icon from a type-to-texture lookup that Awake builds from the serialized icons, so Awake must
 * run before any download. AssignGoals keeps the chosen set in the static currentGoals. ResetAll
 * and ResetUnachieved walk that set, and other scenes read it, while the full goal list stays on
 * the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalManager : MonoBehaviour
{
    private bool completed = false;

    [SerializeField]
    private MissionIcon[] icons;

    private bool loading = false;

    private List<MissionGoal<MissionType>> goals = new List<MissionGoal<MissionType>>();

    public static GoalManager instance
    {
        get
        {
            return Singletons.GetInstance<GoalManager>(true);
        }
    }

    private Dictionary<MissionType, Texture2D> iconLookup = new Dictionary<MissionType, Texture2D>();

    void Awake()
    {
        foreach (var icon in icons)
        {
            // Dictionary.Add throws if two serialized icons share a mission type.
            iconLookup.Add(icon.type, icon.texture);
        }
    }

    public Coroutine Download()
    {
        // A download that is running or has finished returns null. The loading flag is cleared
        // only when the request fails, so only a failed download can be retried.
        if (loading) return null;

        loading = true;
        return StartCoroutine("DownloadImpl");
    }

    private IEnumerator DownloadImpl()
    {
        var www = new WWW(Web.API_BASE_URL + "index.php?module=goals");
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            loading = false;
            yield break;
        }

        // Expects an object whose "data" field is a string holding a second JSON array. Each
        // element has type, title, description, reward and threshold, with the numbers written as
        // strings. A type name absent from MissionType or from the icon lookup throws here.
        var json = (Hashtable)JSON.JsonDecode(www.text);
        var data = (string)json["data"];
        var list = (ArrayList)JSON.JsonDecode(data);
        Debug.Log(data);

        foreach (Hashtable h in list)
        {
            var type = (MissionType)Enum.Parse(typeof(MissionType), (string)h["type"]);
            var titleKey = (string)h["title"];
            var descriptionKey = (string)h["description"];
            int reward = int.Parse((string)h["reward"]);
            int threshold = int.Parse((string)h["threshold"]);

            goals.Add(new MissionGoal<MissionType>(type, titleKey, descriptionKey, reward, threshold, iconLookup[type]));
        }

        completed = true;
    }

    public static List<MissionGoal<MissionType>> currentGoals
    {
        get;
        set;
    }

    // Will return unique mission types.
    private List<MissionGoal<MissionType>> GetRandomGoals(int count, List<MissionGoal<MissionType>> avoidGoals = null)
    {
        var remainingGoals = new List<MissionGoal<MissionType>>(goals);
        if (avoidGoals != null)
        {
            // Drops every goal whose type appears among avoidGoals, so a refill never repeats a
            // type already in the set.
            remainingGoals.RemoveAll(g => avoidGoals.Exists(a => a.type == g.type));
        }
        var pickedGoals = new List<MissionGoal<MissionType>>();

        var goalsToRemove = new List<MissionGoal<MissionType>>();

        for (int i = 0; i < count; i++)
        {
            var goal = remainingGoals.PickRandom();
            pickedGoals.Add(goal);

            // After each pick, every goal of that type leaves the pool, so all count picks differ
            // in type.
            goalsToRemove.Clear();
            foreach(var g in remainingGoals)
            {
                if(g.type == goal.type)
                {
                    goalsToRemove.Add(g);
                }
            }

            foreach(var g in goalsToRemove)
            {
                remainingGoals.Remove(g);
            }
        }

        return pickedGoals;
    }

    public bool downloaded
    {
        get
        {
            return completed;
        }
    }

    public static void ResetAll()
    {
        foreach (var g in GoalManager.currentGoals)
        {
            g.Reset();
        }
    }

    public static void ResetUnachieved()
    {
        foreach (var g in GoalManager.currentGoals)
        {
            if(!g.achieved)
            {
                g.Reset();
            }
        }
    }

    public static void AssignGoals(int count)
    {
        if(currentGoals != null && currentGoals.Count == count)
        {
            int achieved = 0;
            foreach (var goal in currentGoals)
            {
                if (goal.achieved) achieved++;
            }

            // Refills only the achieved slots, using goals whose types differ from every current
            // goal, achieved or not.
            var randoms = instance.GetRandomGoals(achieved, currentGoals);
            foreach (var r in randoms)
            {
                for (int i = 0; i < currentGoals.Count; i++)
                {
                    if(currentGoals[i].achieved)
                    {
                        // Each new goal overwrites the first slot still holding an achieved goal.
                        // With slots 0 and 2 achieved, the first pick lands in 0 and the second in
                        // 2, as long as the first pick is not itself marked achieved.
                        currentGoals[i] = r;
                        break;
                    }
                }
            }
        }
        else
        {
            // When no set exists yet or its size differs, the set starts over with count fresh
            // goals.
            GoalManager.currentGoals = instance.GetRandomGoals(count);
        }
    }
}
