using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Links a UI game object to its GUI box and keeps track of the box's labels and prefab
	/// instances: they are returned to the UI pool when the content is recalculated (content labels)
	/// or when the box is cleared or destroyed (all).
	/// </summary>
	public class GUIBoxComponent : MonoBehaviour
	{
		// box
		private GUIBox box;

		private RectTransform boxRect;

		private RectTransform contentRect;

		private CanvasGroup canvasGroup;

		// content (returned to the pool on recalculation)
		private List<Text> texts = new List<Text>();

		private List<RawImage> images = new List<RawImage>();

		private List<UIPoolComponent> prefabs = new List<UIPoolComponent>();

		// kept until cleared
		private List<Text> keptTexts = new List<Text>();

		private List<RawImage> keptImages = new List<RawImage>();

		private List<UIPoolComponent> keptPrefabs = new List<UIPoolComponent>();


		/// <summary>
		/// Sets up the component for a GUI box.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="boxRect">The rect transform of the box.</param>
		/// <param name="contentRect">The rect transform of the box's content.</param>
		/// <param name="canvasGroup">The canvas group of the box.</param>
		public void Init(GUIBox box, RectTransform boxRect, RectTransform contentRect, CanvasGroup canvasGroup)
		{
			this.box = box;
			this.boxRect = boxRect;
			this.contentRect = contentRect;
			this.canvasGroup = canvasGroup;
			this.UpdateColors();
		}

		/// <summary>
		/// Adds a content text label (returned to the pool when the content is recalculated).
		/// </summary>
		/// <param name="label">The text label.</param>
		public void AddTextLabel(Text label)
		{
			this.texts.Add(label);
		}

		/// <summary>
		/// Adds a text label that is kept until the box is cleared.
		/// </summary>
		/// <param name="label">The text label.</param>
		public void AddTextLabelUnregister(Text label)
		{
			this.keptTexts.Add(label);
		}

		/// <summary>
		/// Adds a content image label (returned to the pool when the content is recalculated).
		/// </summary>
		/// <param name="label">The image label.</param>
		public void AddImageLabel(RawImage label)
		{
			this.images.Add(label);
		}

		/// <summary>
		/// Adds an image label that is kept until the box is cleared.
		/// </summary>
		/// <param name="label">The image label.</param>
		public void AddImageLabelUnregister(RawImage label)
		{
			this.keptImages.Add(label);
		}

		/// <summary>
		/// Adds a content prefab instance (returned to the pool when the content is recalculated).
		/// </summary>
		/// <param name="prefab">The prefab.</param>
		/// <param name="instance">The instance of the prefab.</param>
		public void AddPrefab(GameObject prefab, GameObject instance)
		{
			this.prefabs.Add(GUIBoxComponent.GetPoolComponent(prefab, instance));
		}

		/// <summary>
		/// Adds a prefab instance that is kept until the box is cleared.
		/// </summary>
		/// <param name="prefab">The prefab.</param>
		/// <param name="instance">The instance of the prefab.</param>
		public void AddPrefabUnregister(GameObject prefab, GameObject instance)
		{
			this.keptPrefabs.Add(GUIBoxComponent.GetPoolComponent(prefab, instance));
		}

		private static UIPoolComponent GetPoolComponent(GameObject prefab, GameObject instance)
		{
			UIPoolComponent component = instance.GetComponent<UIPoolComponent>();
			if(component == null)
			{
				component = instance.AddComponent<UIPoolComponent>();
			}
			component.prefab = prefab;
			return component;
		}

		/// <summary>
		/// Returns the content labels and prefab instances to the pool (before the content is created again).
		/// </summary>
		public void ToPoolRecalculate()
		{
			ORK.GUI.NewUIPool.Add(this.texts, this.images, this.prefabs);
			this.texts.Clear();
			this.images.Clear();
			this.prefabs.Clear();
		}

		/// <summary>
		/// Returns all labels and prefab instances to the pool.
		/// </summary>
		public void Clear()
		{
			this.ToPoolRecalculate();
			ORK.GUI.NewUIPool.Add(this.keptTexts, this.keptImages, this.keptPrefabs);
			this.keptTexts.Clear();
			this.keptImages.Clear();
			this.keptPrefabs.Clear();
		}

		/// <summary>
		/// Uses the box's color (alpha) for the box's canvas group.
		/// </summary>
		public void UpdateColors()
		{
			if(this.box != null && this.canvasGroup != null)
			{
				this.canvasGroup.alpha = this.box.color.a;
			}
		}

		/// <summary>
		/// Returns the labels and prefab instances to the pool when the box is destroyed.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if(ORK.GUI != null && ORK.GUI.NewUIPool != null)
			{
				this.Clear();
			}
		}
	}
}
