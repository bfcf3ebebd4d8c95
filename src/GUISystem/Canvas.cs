/*
 * A screen-wide container that tracks the screen size and keeps a list of the Rectangle panels it
 * owns. Each frame, Update compares Screen.width and Screen.height with cached values. On a
 * change, it fires the context-changed event with a rectangle covering the whole screen. On Awake,
 * every owned panel is registered with Master under an enum value found by name. SetBasis passes a
 * new basis to the panels that use this canvas as their context.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GUISystem
{
	using System.Reflection;

	/// <summary>
	/// Canvases are the main rectangle management components
	/// They have a Resolution Context which moves them into the Screen and determines their scaling
	/// They define the size of every Rectangle contained within
	/// 
	/// Inside each Canvas Rects are contained
	/// </summary>
	public class Canvas : Context 
	{

		#region Resolution Context
		/// <summary>
		/// These start at zero, so the first Update always sees a change and raises the event.
		/// </summary>
		private int currentWidth;
		private int currentHeight;
		private Rect _currentRect;
		public override Rect currentRect { get { return _currentRect; } }

		public override Rect basisRect
		{
			get { return this.basis; }
			// Assignments are ignored; basisRect always reads the basis field, which SetBasis
			// updates.
			set 
			{ 
			}
		}
		#endregion
		
		#region Object Management
		[SerializeField] private List<Rectangle> _objects = new List<Rectangle>();
		private List<Rectangle> _del = new List<Rectangle>();
		private List<int> _usedIdentifiers = new List<int>();

		public List<Rectangle> objects
		{
			get
			{
				_del.Clear();
				foreach(Rectangle r in _objects)
				{
					// Destroyed Unity objects compare equal to null and convert to false, so this
					// drops panels destroyed since the last read. Removal goes through _del
					// afterwards because a list cannot be changed while it is being enumerated.
					if (r == null || !r)
					{
						_del.Add(r);
					}
				}
				foreach(Rectangle r in _del)
				{
					_objects.Remove(r);
				}
				
				return _objects;
			}
		}
	    public List<int> usedIdentifiers
		{
			get
			{
				_usedIdentifiers.Clear();
				foreach(Rectangle r in objects)
				{
					_usedIdentifiers.Add(r.identifier);
				}
							
				return _usedIdentifiers;
			}
		}
		#endregion
		
		
		// These cannot be Renamed as the string is directly converted to the respective enums
		
		private void Awake()
		{
			foreach(Rectangle r in objects)
			{
				// The enum type is looked up as GUISystem plus the lowercased canvas name, and
				// each lowercased panel name must be one of its members. Enum.Parse throws if the
				// type or the name is missing.
				System.Type enumType = Assembly.GetExecutingAssembly().GetType("GUISystem."+Canvas.CreateEnumName(this.name));
				Master.Add((System.Enum) System.Enum.Parse(enumType, CreateGUILinkName(r.name)), r);
			}
		}
			
		public static string CreateGUILinkName(string rectangleName)
		{
			return rectangleName.ToLower();
		}
		
		public static string CreateEnumName(string canvasName)
		{
			return canvasName.ToLower();
		}	
		
			// Creates a rect in the editor
		public void Create(Rectangle o)
		{
			_usedIdentifiers.Add(o.identifier);
			o.transform.parent = this.transform;
			// A new panel gets a depth one below the last registered panel's depth, and Init runs
			// only after the panel has been added.
			if (objects.Count > 0) o.depth = objects[objects.Count-1].depth-1;
			objects.Add(o);
			o.Init(this);
		}
		
		public void Add(Rectangle o)
		{
			_usedIdentifiers.Add(o.identifier);
			o.transform.parent = this.transform;
			objects.Add(o);
		}
		
		public void Remove(Rectangle r)
		{
			objects.Remove(r);
		}

		public override void SetBasis(Rect r)
		{
			base.SetBasis(r);
			foreach(Rectangle rect in objects)
			{
				if (rect.context == this)
				{
					rect.SetBasis(r);
				}		
			}
		}
		

		private void Update()
		{
			if (currentWidth != Screen.width || currentHeight != Screen.height)
			{
				currentWidth = Screen.width;
				currentHeight = Screen.height;
				_currentRect = new Rect(0,0,Screen.width,Screen.height);
				OnContextChanged(currentRect);
			}
		}
	}
}
