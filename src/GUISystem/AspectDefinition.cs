/*
 * Maps an interface panel's pixel rectangle from one screen rectangle to another when the
 * resolution or DPI changes. ConvertRectToNewContext first moves the panel so its anchor point
 * keeps the same relative place on the screen, using GetAnchorPointOffset. It then resizes the
 * panel around that anchor, with a factor picked by the aspect type in GetScaleMultiplier and
 * applied by ScaleAroundAnchor. AnchorSettings holds where the anchor sits on the panel, as
 * fractions of its width and height. AspectSettings holds the scaling rule, the growth rate and
 * the DPI factor.
 */
using UnityEngine;

namespace GUISystem
{
	/// <summary>
	/// Defines how exactly transformations are applied to the GUI for resizing with the resolution and DPI
	/// </summary>
	[System.Serializable]
	public class AspectDefinition  
	{
		public AnchorSettings anchor = new AnchorSettings();
		public AspectSettings aspect = new AspectSettings();
		
		public bool scaleWithDPI = false;
		
		#region Constructors
		public AspectDefinition()
		{
		}
		
		public AspectDefinition(AnchorSettings anchor, AspectSettings aspect, bool scale)
		{
			this.anchor = anchor;
			this.aspect = aspect;
			this.scaleWithDPI = scale;
		}
		
		public AspectDefinition(AspectDefinition def)
		{
			// Builds new settings objects instead of sharing those of def, so later edits to the
			// copy leave def untouched.
			this.anchor = new AnchorSettings(def.anchor.anchorType, def.anchor.anchorPoint);
			this.aspect = new AspectSettings(def.aspect.aspectType, def.aspect.scalePercentage, def.aspect.dpiFactor);
			this.scaleWithDPI = def.scaleWithDPI;
		}
		
		#endregion
		
		
		// Transform Vector into Rect-centered space
		public static Vector2 TransformToRect(Vector2 vec, Rect bbx)
		{
			// Gives vec as fractions of the rectangle's size, measured from its corner: (150, 100)
			// in (100, 50, 200, 100) becomes (0.25, 0.5). A zero width or height divides by zero.
			return new Vector2((vec.x-bbx.x)/bbx.width, (vec.y-bbx.y)/bbx.height);
		}
		
		// Transform Vector out of Rect-centered space
		public static Vector2 TransformFromRect(Vector2 vec, Rect bbx)
		{
			// Inverse of TransformToRect: (0.25, 0.5) in (100, 50, 200, 100) becomes (150, 100).
			return new Vector2(bbx.x+vec.x*bbx.width, bbx.y+vec.y*bbx.height);
		}
		
		#region Transform Rects according to AspectType
		
		// Offsets the position of a menu depending on the anchor point
		public Vector2 GetAnchorPointOffset(Rect oldPixelRect, Rect oldContext, Rect newContext)
		{
			// get the actual anchor coordinates in oldPixelRect
			// get the actual anchor coordinates in oldContext
			// Move in newContext
			// Calculate the difference and return
			
			Vector2 windowCenter = TransformFromRect(anchor.anchorPoint, oldPixelRect);
			// Turns the anchor's screen point into fractions of the old screen, then places it at
			// the same fractions of the new one. For 800x600 to 1600x1200, a panel at (100, 100,
			// 200, 100) with anchor (0.5, 0.5) has its anchor at (200, 150). That maps to (400,
			// 300), a delta of (200, 150).
			Vector2 windowCenterOld = AspectDefinition.TransformToRect(windowCenter, oldContext);
			Vector2 windowCenterNew = TransformFromRect(windowCenterOld, newContext);
			
			return windowCenterNew-windowCenter;
		}
		
		// Gets the scale multiplier according to the aspect type
		private Vector2 GetScaleMultiplier(AspectType type,  Rect oldPixelRect, Rect oldContext, Rect  newContext)
		{
			Vector2 scale = new Vector2(1, 1);
			// The panel's own width to height ratio, so the panel must have a nonzero height.
			float oldAspect = oldPixelRect.width/oldPixelRect.height;
			
			switch(type)
			{
				case AspectType.scaleWithResolution:
				{
					// The factor is (1 + scalePercentage) raised to the number of doublings of the
					// screen width, times the DPI factor when that is enabled. With
					// scalePercentage 1 it equals the width ratio, with 0 it stays 1, and with 0.5
					// a doubled width gives 1.5.
					scale.x = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.width/oldContext.width, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					scale.y = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.height/oldContext.height, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					break;
				}
				
				case AspectType.keepPixelSize:
				{
					scale.x *= scaleWithDPI ? aspect.dpiFactor : 1;
					scale.y *= scaleWithDPI ? aspect.dpiFactor : 1;
					break;
				}
				
				case AspectType.scaleWidth:
				{
					scale.x = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.width/oldContext.width, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					
					// This reduces to scale.y equal to scale.x, so the panel keeps its own
					// proportions while following the width.
					scale.y = (oldPixelRect.width * scale.x / oldAspect) / oldPixelRect.height;
					break;
				}
				
				case AspectType.scaleHeight:
				{
					scale.y = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.height/oldContext.height, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					// This likewise reduces to scale.x equal to scale.y, so both axes follow the
					// height.
					scale.x = oldPixelRect.height * scale.y * oldAspect / oldPixelRect.width;
					break;
				}
				
				case AspectType.scaleHeightOnly:
				{
					scale.y = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.height/oldContext.height, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					break;
				}
				
				case AspectType.scaleWidthOnly:
				{
					scale.x = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.width/oldContext.width, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
					break;
				}
				
				case AspectType.scaleSmart:
				{
					float newAspect = newContext.width/newContext.height;
					// Compares the new screen's ratio with the panel's own ratio. When the screen
					// is relatively narrower, both axes follow the height; otherwise both follow
					// the width.
					if (newAspect < oldAspect)
					{
						scale.y = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.height/oldContext.height, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
						scale.x = oldPixelRect.height * scale.y * oldAspect / oldPixelRect.width;
					} else {
						scale.x = Mathf.Pow(1+aspect.scalePercentage, Mathf.Log(newContext.width/oldContext.width, 2))*( scaleWithDPI ? aspect.dpiFactor : 1);
						
						scale.y = (oldPixelRect.width * scale.x / oldAspect) / oldPixelRect.height;
					}
				break;
				}
			}
			
			return scale;
		}
		
		//  Scale a rect around the fixed point
		public Rect ScaleAroundAnchor(Rect r, Vector2 scale )
		{
			// Shifts the corner by the anchor fraction of the size change so the anchor point
			// stays in place. Width 200, anchor x 0.5 and scale 2 move x left by 100, and the
			// width becomes 400.
			r.x -= anchor.anchorPoint.x*(r.width * (scale.x-1));
			r.y -= anchor.anchorPoint.y*(r.height * (scale.y-1));
			
			r.width	*= scale.x;
			r.height *= scale.y;
			
			return r;
		}
		
		// Move a point to a new Position while keeping its anchor
		public Rect MoveToPoint(Rect r, Vector2 screenPos)
		{
			// Finds the anchor's current screen point and translates the whole rectangle so that
			// point lands on screenPos, without changing its size.
			Vector2 p = TransformFromRect(anchor.anchorPoint, r);
			Vector2 translation = screenPos-p;
			r.x += translation.x;
			r.y += translation.y;
			return r;
		}
		
		///<summary>
		///Transform <c>oldPixelRect</c> that was defined in <c>oldContext</c> to <c>newContext</c>
		/// </summary>
		public Rect ConvertRectToNewContext(Rect oldPixelRect, Rect  oldContext, Rect  newContext)
		{				
			Rect finalRect = oldPixelRect;
			
			// Calculate new window position
			Vector2 delta = GetAnchorPointOffset(oldPixelRect, oldContext, newContext);
			finalRect.x += delta.x;
			finalRect.y += delta.y;
			
			// Scale around that position in New Context
			Vector2 scale = GetScaleMultiplier(aspect.aspectType, oldPixelRect, oldContext, newContext);
			// The scale is computed from the unmoved oldPixelRect, so it does not depend on the
			// delta just applied; only the pivot used for scaling does.
			finalRect = ScaleAroundAnchor(finalRect, scale);
			return finalRect;
		}
		
		#endregion
		
		#region GUI Scaling
		public enum AspectType
		{

			scaleWithResolution, keepPixelSize, scaleHeight, scaleWidth, scaleHeightOnly, scaleWidthOnly, scaleSmart
		}
		
		public enum PivotType
		{
			fixedAlign, freeAlign
		}
		
		[System.Serializable]
		public class AnchorSettings
		{
			public PivotType anchorType;
			
			[SerializeField] private Vector2 _anchorPoint = new Vector2(0.5f, 0.5f);
			public Vector2 anchorPoint
			{
				// Edit the anchor point depending on the pivot state:
				get { return _anchorPoint; }
				set { 
					Vector2 p = value;
					
					// In a fixed align, .x and .y are independently snapped to 0, 0.5 or 1 (corners and edge middles)
					if (anchorType == PivotType.fixedAlign)
					{
						// Doubling, rounding and halving snap each component to 0, 0.5 or 1: 0.3
						// becomes 0.5 and 0.8 becomes 1. Clamp01 moves values outside 0 to 1 to
						// the nearest end.
						p *= 2;
						p.x = Mathf.Clamp01(Mathf.Round(p.x)/2);
						p.y = Mathf.Clamp01(Mathf.Round(p.y)/2);
					}
					
					// In a free align, the value is just set without changes
				
					_anchorPoint = p;
				}
			}
			
			public AnchorSettings()
			{
				
			}
			
			public AnchorSettings(PivotType type, Vector2 point)
			{
				anchorType = type;
				// Assigns the backing field directly, so a point given here is not snapped even
				// when type is fixedAlign.
				_anchorPoint = point;
			}
		}
		
		[System.Serializable]
		public class AspectSettings
		{
			public AspectType aspectType;
			/// <summary>
			/// Serves as the base (1 + scalePercentage) for each doubling of screen size. The
			/// default of 1 makes panels scale in proportion to the screen.
			/// </summary>
			public float scalePercentage = 1;
			/// <summary>
			/// Multiplies every scale factor when scaleWithDPI is on, including for keepPixelSize.
			/// It stays serialized but is hidden from the inspector.
			/// </summary>
			[HideInInspector]
			public float dpiFactor = 1;
			
			public AspectSettings()
			{
				
			}
			public AspectSettings(AspectType type, float perc, float dpiFactor)
			{
				aspectType = type;
				scalePercentage = perc;
				this.dpiFactor = dpiFactor;
			}
		}
		#endregion
	}
}
