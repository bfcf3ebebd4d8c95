/*
 * Serializable list of languages with fixed codes; Unknown is 0, the value an unset field holds,
 * and Base is set apart at 23, after Turkish.
 */
using System;

namespace GameLocalizer
{
    [Serializable]
    public enum Language
    {
        Unknown = 0,
        Chinese = 1,
        Dutch = 2,
        English = 3,
        French = 4,
        German = 5,
        Portuguese = 6,
        Russian = 7,
        Spanish = 8,
        Thai = 9,
        Hungarian = 10,
		Japanese = 11,
		Greek = 12,
		Finnish = 13,
		Italian = 14,
		Danish = 15,
		Czech = 16,
		Korean = 17,
		Romanian = 18,
		Norwegian = 19,
		Swedish = 20,
		Polish = 21,
        Turkish = 22,

        Base = 23,
    }
}
