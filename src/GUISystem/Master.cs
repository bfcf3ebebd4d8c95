/*
 * A static registry that maps enum values to GUISystem rectangles, so drawing code can look up a
 * layout area by key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GUISystem
{
    public static class Master 
    {
        static Dictionary<Enum, Rectangle> objectLookup = new Dictionary<Enum, Rectangle>();

        public static void Add(Enum link, Rectangle o)
        {
            objectLookup.SetOrCreate(link, o);
        }

        public static Rectangle Get(Enum link)
        {
			// A missing key logs the key and its enum type, then returns null instead of throwing.
			try
			{
				return objectLookup[link];
			}
			catch
			{
				Debug.LogError("GUI Link error> Could not find key: "+link+" ("+link.GetType()+")");
				return null;
			}
        }
    }
}
