/*
 * Serializable list of countries with fixed codes 0 to 25; Unknown is 0, so a default or unset
 * Country reads as Unknown.
 */
using System;

namespace GameLocalizer
{
    [Serializable]
    public enum Country
    {
        Unknown = 0,
        USA = 1,
        HongKong = 2,
        Belgium = 3,
        Germany = 4,
        Brazil = 5,
        Russia = 6,
        Spain = 7,
        Thailand = 8,
        Hungary = 9,
		Japan = 10,
		Netherlands = 11,
		Greece = 12,
		Finland = 13,
		Italy = 14,
		LatinAmerica = 15,
		Denmark = 16,
		CzechRepublic = 17,
		Korea = 18,
		Romania = 19,
		Norway = 20,
        Sweden = 21,
		Poland = 22,
        Turkey = 23,
        Australia = 24,
        Taiwan = 25,
    }
}
