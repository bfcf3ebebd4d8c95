/*
 * Abstract base for anything panels can be laid out in. It stores a serialized basis rectangle,
 * declares the basis and current rectangles, and lets subclasses raise onContextChanged when the
 * current rectangle changes.
 */
using UnityEngine;

namespace GUISystem
{
	public abstract class Context : MonoBehaviour
	{
		/// <summary>
		/// Is Called whenever the Context changes
		/// </summary>
		public event System.Action<Rect> onContextChanged = delegate { };
		
		//	The basis the Rect can work within
		[SerializeField] private Rect _basis;	
		public Rect basis
		{
			get { return _basis; }
			protected set { _basis = value; }
		}
		public virtual void SetBasis(Rect r)
		{
			basis = r;
		}
		
		public abstract Rect basisRect { get; set; }
		public abstract Rect currentRect { get; }
		
		protected void OnContextChanged(Rect r)
		{
			onContextChanged(r);
		}
		
		#region Editor Logic
		[HideInInspector]
		[SerializeField] public string textureGUID;
		#endregion
	}
}
