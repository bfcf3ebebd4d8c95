/*
 * Builds a leaderboard row from one score record: the "player" table becomes the Person, and the
 * "game_data" table goes to LoadData, which subclasses override to read their own fields.
 */
using System.Collections;
using UnityEngine;

namespace Leaderboard {

    /// <summary>
    /// Represents a leaderboard entry.
    /// </summary>
    public class Entry {
        public int rank { get; private set; }
        public Person person { get; private set; }

        protected virtual void LoadData(Hashtable gameData) {
        }

        public static T Create<T>(int rank, Hashtable data) 
            where T : Entry, new()
        {
            Person person = Person.Create((Hashtable)data["player"]);
            Hashtable gameData = (Hashtable)data["game_data"];
            Entry entry = new T();
            entry.rank = rank;
            entry.person = person;
            entry.LoadData(gameData);
            return (T)entry;
        }
    }
}
