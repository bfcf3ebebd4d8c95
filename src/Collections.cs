/*
 * Static helpers for random picks from arrays, lists and dictionaries, wrap-around arithmetic,
 * enum cycling and duplicate removal. The weighted pickers divide each weight by the total and add
 * the shares up in order until the running total reaches a random value between 0 and 1.
 * Randomness comes from UnityEngine.Random unless a System.Random is passed in, which lets a
 * seeded generator repeat its results.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public static class Collections
{

    //This will pick random between a and b, But will not return index
    public static int PickRandomNotSame(int a, int b, int index)
    {
   	
        // Swaps a and b without a temporary so that a is the lower bound, e.g. a=5, b=2 gives a=7,
        // b=5, a=2.
        if (b < a)
        {
            a = a + b;
            b = a - b;
            a = a - b;
        }
   	
        //Protect if you are going to sift all numbers
        if (b - a <= 1){
            // The integer Range excludes b, so a span of at most one value leaves no choice, and
            // index comes back unchanged.
            return index;
        }   	
   	
        int sel = 0;
        do
        {
            // sel falls in a..b-1 and is redrawn until it differs from index, e.g. a=0, b=3,
            // index=1 yields 0 or 2.
            sel = UnityEngine.Random.Range(a, b);
        } while (sel == index);
        return sel;
   	
    }

    public static System.Object PickRandom(this System.Array a)
    {
        if (a == null || a.Length == 0)
            return null;
        // The integer Range excludes its maximum, so i is always a valid index.
        int i = UnityEngine.Random.Range(0, a.Length);

        return a.GetValue(i);
    }

    public static T PickRandom<T>(List<T> al, float[] weights) where T : class
    {
        // Returns null when the list and weight counts differ.
        if (al == null || al.Count == 0 || al.Count != weights.Length)
            return null;

        float randomValue = UnityEngine.Random.value;

        float sumOfWeights = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            sumOfWeights += weights[i];
        }

        float sumOfProbabilities = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            // With weights {1,3} the sum is 4 and the first share is 0.25, so a value up to 0.25
            // picks al[0]; anything else reaches the last item.
            sumOfProbabilities += weights[i]/sumOfWeights;
            // The last item is returned before the comparison, so it wins even if float rounding
            // leaves the total just under 1.
            if (i == weights.Length - 1)
                return al[weights.Length - 1];
            if (randomValue <= sumOfProbabilities)
                return al[i];
        }

        return null;
    }

    public static T PickRandom<T>(List<T> al, float[] weights, System.Random random) where T : class
    {
        if (al == null || al.Count == 0 || al.Count != weights.Length)
            return null;

        // Same walk as the method above, but NextDouble comes from the caller's generator and lies
        // in [0,1).
        float randomValue = (float)random.NextDouble();

        float sumOfWeights = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            sumOfWeights += weights[i];
        }

        float sumOfProbabilities = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            sumOfProbabilities += weights[i]/sumOfWeights;
            if (i == weights.Length - 1)
                return al[weights.Length - 1];
            if (randomValue <= sumOfProbabilities)
                return al[i];
        }

        return null;
    }

    public static System.Object PickRandom(System.Array a, float[] weights)
    {
        // Array form of the weighted pick; it returns elements through GetValue.
        if (a == null || a.Length == 0 || a.Length != weights.Length)
            return null;

        float randomValue = UnityEngine.Random.value;

        float sumOfWeights = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            sumOfWeights += weights[i];
        }

        float sumOfProbabilities = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            sumOfProbabilities += weights[i]/sumOfWeights;
            if (i == weights.Length - 1)
                return a.GetValue(weights.Length - 1);
            if (randomValue <= sumOfProbabilities)
                return a.GetValue(i);
        }

        return null;
    }

    public static System.Object PickRandom(Dictionary<System.Object, float> d)
    {
        if (d == null || d.Count < 1)
            return null;

        float randomValue = UnityEngine.Random.value;

        float sumOfWeights = 0;
        foreach (float f in d.Values)
        {
            sumOfWeights += f;
        }

        float sumOfProbabilities = 0;
        System.Object toReturn = null;
        foreach (KeyValuePair<System.Object, float> k in d)
        {
            // Dictionary enumeration order decides which key owns which slice, and the last key
            // visited is kept if the total never reaches randomValue.
            sumOfProbabilities += k.Value/sumOfWeights;
            toReturn = k.Key;
            if (sumOfProbabilities >= randomValue)
                break;
        }
        return toReturn;
    }

    /// <summary>
    /// This non-generic form returns null on empty input, while the generic forms below throw.
    /// </summary>
    public static System.Object PickRandom(IList al)
    {
        if (al == null || al.Count == 0)
            return null;
        int i = UnityEngine.Random.Range(0, al.Count);
        return al[i];
    }

    public static T PickRandom<T>(this List<T> al)
    {
        if (al == null || al.Count == 0)
            throw new Exception("list is empty");
        int i = UnityEngine.Random.Range(0, al.Count);
        return al[i];
    }

    public static T PickRandom<T>(List<T> al, System.Random random)
    {
        if (al == null || al.Count == 0)
            throw new Exception("list is empty");
        // Next excludes its upper bound, matching the UnityEngine range used elsewhere.
        int i = random.Next(0, al.Count);
        return al[i];
    }

    public static System.Object PickRandomAndRemove(IList al)
    {
        if (al == null || al.Count == 0)
            return null;
        int i = UnityEngine.Random.Range(0, al.Count);
        // Each pick is removed, so repeated calls draw without replacement until the list is
        // empty.
        System.Object obj = al[i];
        al.RemoveAt(i);
        return obj;
    }

    public static T PickRandomAndRemove<T>(this List<T> al)
    {
        if (al == null || al.Count == 0)
            throw new Exception("list is empty");
        int i = UnityEngine.Random.Range(0, al.Count);
        T obj = al[i];
        al.RemoveAt(i);
        return obj;
    }

    public static int CyclicAdd(int val, int sum, int max)
    {
        val += sum;
        // C# % keeps the sign of the dividend, so a negative remainder is shifted by max, e.g.
        // val=1, sum=-3, max=5 gives -2 and then 3.
        val = val % max;

        return (val < 0) ? (max + val) : val;
    }

    public static float CyclicAdd(float val, float sum, float max)
    {
        val += sum;
        val = val % max;

        return (val < 0) ? (max + val) : val;
    }

    public static Enum CycleEnum(this Enum val)
    {
        return CycleEnum(val, 1);
    }

    public static Enum CycleEnum(Enum val, int inc)
    {
        // Steps through the declared values by position, e.g. cycling the last of {A,B,C} by 1
        // gives index 3 % 3 = 0, which is A.
        Array everyVal = Enum.GetValues(val.GetType());
        int ind = Array.IndexOf(everyVal, val);

        ind = CyclicAdd(ind, inc, everyVal.Length);

        return (Enum)everyVal.GetValue(ind);
    }

    public static bool AddUnique<T>(ICollection<T> collection, T entry)
    {
        // Equality is whatever the collection's Contains uses; true means the entry was added.
        bool add = !collection.Contains(entry);
        if(add)
            collection.Add(entry);
        return add;
    }

    public static void RemoveDuplicates<T>(List<T> collection)
    {
        List<T> newCol = new List<T>();
        // Walking backwards keeps RemoveAt from shifting unvisited items and keeps the last
        // occurrence of each value, e.g. {A,B,A} becomes {B,A}.
        for (int i = collection.Count - 1; i >= 0; i--)
        {
            if (!AddUnique(newCol, collection[i]))
                collection.RemoveAt(i);
        }
    }
}
