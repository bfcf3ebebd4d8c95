/*
 * A layout node whose authored rect is kept relative to a parent context and recalculated whenever
 * that context changes. In play mode it listens to its context's change event, converts its basis
 * rect into the parent's new rect through its aspect definition, and raises its own change so its
 * children follow. In the editor, changes also rewrite children's authored rects directly. Reading
 * the node as a Rect gives the calculated rect.
 */
using UnityEngine;

namespace GUISystem
{
    public class Rectangle : Context
    {
        [SerializeField]
        public Context context;

        /// <summary>
        /// Holds the result of the last UpdateRect and keeps its default value until that method
        /// runs.
        /// </summary>
        Rect calculatedRect;

        [HideInInspector]
        public int depth;

        [HideInInspector]
        public int identifier;
        [HideInInspector]
        public bool foldout;

        [HideInInspector]
        [SerializeField]
        public AspectDefinition aspect = new AspectDefinition();
        [HideInInspector]
        [SerializeField]
        Rect _rect = new Rect(0, 0, 100, 100);

        public override Rect currentRect
        {
            get { return calculatedRect; }
        }

        protected Canvas canvas { get { return GetCanvas(); } }

        public override Rect basisRect
        {
            get { return _rect; }
            set
            {
                // Only a real change triggers recalculation against the context's current rect,
                // which also notifies children.
                if (_rect != value)
                {
                    _rect = value;
					_rect.Round();
                    UpdateRect(context.currentRect);
                }
            }
        }

        [HideInInspector]
        public bool visibility = true;

        public void Init(Context context)
        {
            this.context = context;

            // basis records the parent rect that the authored rect was laid out in, and UpdateRect
            // converts from it.
            basis = context.basisRect;
        }
		
		public void Reparent (Context context)
		{
			if (Application.isPlaying)
				this.context.onContextChanged -= UpdateRect;
			this.context = context;
			if (Application.isPlaying)
				context.onContextChanged += UpdateRect;

            basis = context.basisRect;
		}

        void Awake()
        {
            if (Application.isPlaying)
            {
                // Subscribing only in play mode matches the unsubscribe in OnDestroy, and context
                // must already be set by then.
                context.onContextChanged += UpdateRect;
            }
        }

        void OnDestroy()
        {

            //Discussion:
            /*
             * For right now, this works and prevents bugs around lifetime issues.
             * When it doesn't work, we should actually put some thought into the life-cycle of UI widgets and how/when they are destroyed.
             */
            if (Application.isPlaying)
            {
                context.onContextChanged -= UpdateRect;
            }
        }

        void UpdateRect(Rect newRect)
        {
            calculatedRect = aspect.ConvertRectToNewContext(basisRect, basis, newRect);
            calculatedRect.Round();
            base.OnContextChanged(calculatedRect);

            // In the editor, children's authored rects are rewritten too, from this node's
            // basisRect.
            if (Application.isEditor)
                UpdateKids(basisRect);
        }

        private void UpdateKids(Rect newRect)
        {

            foreach (Rectangle child in canvas.objects)
            {
                if (child.context == this)
                {
                    child.UpdateBasisRect(newRect);
                }
            }
        }

        void UpdateBasisRect(Rect newRect)
		{
            // Converts the authored rect from the old basis into newRect, then adopts newRect as
            // the basis and recurses, so the whole subtree is rewritten.
            _rect = aspect.ConvertRectToNewContext(basisRect, basis, newRect);
            basis = newRect;

            UpdateKids(basisRect);
		}
		
		Canvas GetCanvas()
		{
			// Walks up the context chain and treats any context that is not a Canvas as a
			// Rectangle.
			if(context is Canvas)
				return (Canvas)context;
			return ((Rectangle)context).GetCanvas();
		}
		
		public bool HasParent(Rectangle possibleParent)
		{
			// A node counts as its own parent.
			if(possibleParent == this) return true;
			if(context is Canvas) return false;
			return ((Rectangle)context).HasParent(possibleParent);
		}
		
		public static implicit operator Rect(Rectangle o)
		{
			return o.currentRect; // Don't snap to integers, the deltas create a sort of seizure. If you have to do it manually, do it after.
		}
		
		public static Rect operator + (Rectangle o, Vector2 offset)
		{
			// Rect is a struct, so r is a copy and the Rectangle's own rect is left unchanged.
			Rect r = o;
			// IF YOU CHANGE THIS BACK TO JUST TRANSLATE THE POSITION OF O, IT WILL CAUSE SEIZURES!!!
			r.x += offset.x;
			r.y += offset.y;
			return r;
		}

    }
}
