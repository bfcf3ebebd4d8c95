// Stand-in of the analytics SDK the game used (GA.API.Design.NewEvent): prints each design event and keeps the last ones.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GA
{
	public static class API
	{
		public static class Design
		{
			public class Event
			{
				public string eventName;
				public float? value;
				public Vector3? position;

				public override string ToString()
				{
					string line = "GA design " + eventName;
					if (value.HasValue) line += " " + value.Value.ToString(CultureInfo.InvariantCulture);
					if (position.HasValue) line += " " + position.Value;
					return line;
				}
			}

			const int Kept = 100;
			public static readonly List<Event> Events = new List<Event>();

			public static void NewEvent(string eventName) { Add(eventName, null, null); }
			public static void NewEvent(string eventName, Vector3 position) { Add(eventName, null, position); }
			public static void NewEvent(string eventName, float value, Vector3 position) { Add(eventName, value, position); }

			/// <summary>
			/// Events are only printed here, and only the last hundred are kept; the SDK itself
			/// sends each event to its analytics service.
			/// </summary>
			static void Add(string eventName, float? value, Vector3? position)
			{
				Event e = new Event { eventName = eventName, value = value, position = position };
				Console.WriteLine(e);
				Events.Add(e);
				if (Events.Count > Kept) Events.RemoveAt(0);
			}
		}
	}
}
