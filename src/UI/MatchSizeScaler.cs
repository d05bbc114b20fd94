/*
 * Sets a RectTransform's localScale to one uniform factor taken from how its current rect size
 * compares with a target width and height, clamped between a minimum and a maximum scale. Every
 * trigger (enable, parent change, rect size change and any property setter that changes its value)
 * ends in UpdateRect. UpdateRect recomputes the factor, marks scale as driven through the tracker
 * and writes it with z kept at 1. Disabling releases the driven scale and asks the layout system
 * for a rebuild. On a root canvas that is not world space, the component turns itself off in Start
 * and UpdateRect does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
	/// <summary>
	/// Scales a RectTransform uniformly by comparing its current rect size with a target size.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	[DisallowMultipleComponent]
	[AddComponentMenu("Layout/Match Size Scaler", 142)]
	[ExecuteAlways]
	public class MatchSizeScaler : UIBehaviour, ILayoutSelfController
	{
		/// <summary>
		/// Width and Height each use one axis ratio. Min takes the smaller of the two ratios and
		/// Max the larger.
		/// </summary>
		public enum ScaleMode
        {
            None = 0,
            Width = 1,
            Height = 2,
            Min = 3,
            Max = 4
        }

		[SerializeField] private ScaleMode m_ScaleMode;
		[SerializeField] private float m_TargetWidth = 100f;
		[SerializeField] private float m_TargetHeight = 100f;
		/// <summary>
		/// With both limits at their default of 1, the clamp forces a scale of 1, so they must be
		/// widened before any mode has a visible effect.
		/// </summary>
		[SerializeField] private float m_MinScale = 1f;
		[SerializeField] private float m_MaxScale = 1f;

		public ScaleMode scaleMode
        {
			get { return m_ScaleMode; }
			// SetStruct returns true only when the value really changes, so assigning the same
			// value does not recompute the scale.
			set { if (SetStruct(ref m_ScaleMode, value)) SetDirty(); }
		}

		public float targetWidth
        {
			get { return m_TargetWidth; }
			set { if (SetStruct(ref m_TargetWidth, value)) SetDirty(); }
		}

		public float targetHeight
        {
			get { return m_TargetHeight; }
			set { if (SetStruct(ref m_TargetHeight, value)) SetDirty(); }
		}

		public float minScale
        {
			get { return m_MinScale; }
			set { if (SetStruct(ref m_MinScale, value)) SetDirty(); }
		}

		public float maxScale
        {
			get { return m_MaxScale; }
			set { if (SetStruct(ref m_MaxScale, value)) SetDirty(); }
		}

		[System.NonSerialized] private RectTransform m_Rect;
		/// <summary>
		/// Looked up lazily and cached. The field is NonSerialized, so the cache is rebuilt after
		/// deserialization rather than saved.
		/// </summary>
		private RectTransform rectTransform
        {
			get
			{
				if (m_Rect == null)
					m_Rect = GetComponent<RectTransform>();
				return m_Rect;
			}
		}

		private bool m_DelayedSetDirty = false;
		private DrivenRectTransformTracker m_Tracker;

		protected MatchSizeScaler()
		{}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetDirty();
		}

		protected override void OnDisable()
		{
			// Clearing the tracker releases scale from being driven, so it becomes editable again;
			// the last written scale stays in place.
			m_Tracker.Clear();
			LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
			base.OnDisable();
		}

		public bool IsComponentValidOnObject()
		{
			Canvas c = gameObject.GetComponent<Canvas>();
			// A root canvas that is not world space has its RectTransform set by the canvas
			// itself, so scaling it here is refused.
			if (c != null && c.isRootCanvas && c.renderMode != RenderMode.WorldSpace)
				return false;
			return true;
		}

		protected override void Start()
		{
			base.Start();
			if (!IsComponentValidOnObject())
			{
				enabled = false;
			}
		}

		protected virtual void Update()
		{
			if (m_DelayedSetDirty)
			{
				m_DelayedSetDirty = false;
				SetDirty();
			}
		}

		protected override void OnTransformParentChanged()
		{
			base.OnTransformParentChanged();
			SetDirty();
		}

		/// <summary>
		/// Runs whenever the rect size changes, which keeps the scale following the rect.
		/// </summary>
		protected override void OnRectTransformDimensionsChange()
        {
			UpdateRect();
		}

		protected void SetDirty()
        {
			UpdateRect();
		}

		private void UpdateRect()
		{
			// If the component is inactive, disabled or invalid, the scale is left as it is.
			if (!IsActive() || !IsComponentValidOnObject())
				return;

			// Clearing first means that switching to None leaves scale undriven at its last value
			// instead of resetting it.
			m_Tracker.Clear();

			switch (m_ScaleMode)
			{
			case ScaleMode.None:
				break;
			case ScaleMode.Width:
			{
				m_Tracker.Add(this, rectTransform,
					DrivenTransformProperties.Scale);
					// Example: width 300, target 100 and limits 0.5 to 2 give a ratio of 3,
					// clamped to 2. A target of 0 with a positive width gives infinity, which the
					// clamp turns into maxScale.
					float scale = Mathf.Clamp(rectTransform.rect.width / m_TargetWidth, m_MinScale, m_MaxScale);
					rectTransform.localScale = new Vector3(scale, scale, 1);
				}
				break;
			case ScaleMode.Height:
                {
					m_Tracker.Add(this, rectTransform,
						DrivenTransformProperties.Scale);
					float scale = Mathf.Clamp(rectTransform.rect.height / m_TargetHeight, m_MinScale, m_MaxScale);
					rectTransform.localScale = new Vector3(scale, scale, 1);
				}
				break;
			case ScaleMode.Min:
                {
					m_Tracker.Add(this, rectTransform,
						DrivenTransformProperties.Scale);
                    // Example: a rect of 300 by 150 with targets of 100 by 100 gives ratios of 3
                    // and 1.5. Min picks 1.5 and Max picks 3, and each is then clamped.
                    float scale = Mathf.Min(rectTransform.rect.width / m_TargetWidth, rectTransform.rect.height / m_TargetHeight);
					scale = Mathf.Clamp(scale, m_MinScale, m_MaxScale);
					rectTransform.localScale = new Vector3(scale, scale, 1);
				}
				break;
			case ScaleMode.Max:
                {
					m_Tracker.Add(this, rectTransform,
						DrivenTransformProperties.Scale);
                    float scale = Mathf.Max(rectTransform.rect.width / m_TargetWidth, rectTransform.rect.height / m_TargetHeight);
					scale = Mathf.Clamp(scale, m_MinScale, m_MaxScale);
					rectTransform.localScale = new Vector3(scale, scale, 1);
				}
				break;
			}
		}

        /// <summary>
        /// Returns sizeDelta that compensates for specified size.
        /// Useful if an element doesn't match parent size exactly depending on its anchors.
        /// </summary>
        /// <param name="size">The size of a child element.</param>
        /// <param name="axis">0 - use width. 1 - use height.</param>
		private float GetSizeDeltaToProduceSize(float size, int axis)
		{
			return size - GetParentSize()[axis] *
				(rectTransform.anchorMax[axis] - rectTransform.anchorMin[axis]);
		}

		private Vector2 GetParentSize()
		{
			var parent = rectTransform.parent as RectTransform;
			if (!parent)
				return Vector2.zero;
			return parent.rect.size;
		}

		/// <summary>
		/// Generic compare-and-assign used by every property setter; EqualityComparer avoids boxing
		/// the struct.
		/// </summary>
		private static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
		{
			if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
				return false;

			currentValue = newValue;
			return true;
		}

		/// <summary>
		/// Required by ILayoutSelfController but left empty, since the scaling happens in
		/// UpdateRect and not in layout passes.
		/// </summary>
		public virtual void SetLayoutHorizontal()
        {}

		public virtual void SetLayoutVertical()
        {}

	}
}
