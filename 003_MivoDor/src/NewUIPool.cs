using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// UI Pool Object
	/// </summary>
	public class NewUIPool
	{
		/// <summary>
		/// The pool object.
		/// </summary>
		Transform poolObject;

		/// <summary>
		/// The pooled text labels.
		/// </summary>
		Queue<Text> textLabelPool = new Queue<Text> ();

		/// <summary>
		/// The pooled image labels.
		/// </summary>
		Queue<RawImage> imageLabelPool = new Queue<RawImage> ();

		/// <summary>
		/// The pooled prefab instances, grouped by their prefab.
		/// </summary>
		Dictionary<GameObject, Queue<UIPoolComponent>> prefabPool = new Dictionary<GameObject, Queue<UIPoolComponent>> ();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.NewUIPool"/> class.
		/// </summary>
		/// <param name="parent">Parent.</param>
		public NewUIPool (GameObject parent)
		{
			this.poolObject = new GameObject ("UIPool").transform;
			// Passing false keeps the holder's local position, rotation and scale rather than its
			// world pose.
			this.poolObject.SetParent (ORK.Core.GameObject.transform, false);
		}

		#region Public

		/// <summary>
		/// Gets the pool game object.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject GameObject
		{
			get { return this.poolObject.gameObject; }
		}

		/// <summary>
		/// Adds the texts, images or prefabs to the pool.
		/// </summary>
		/// <param name="texts">Texts.</param>
		/// <param name="images">Images.</param>
		/// <param name="prefabs">Prefabs.</param>
		public void Add (List<Text> texts, List<RawImage> images, List<UIPoolComponent> prefabs)
		{
			if (texts != null)
			{
				for (int i = 0; i < texts.Count; ++i)
				{
					// Null entries are skipped. Duplicates are not checked, so an element added
					// twice is queued twice and can be handed out twice.
					if (texts [i] != null)
					{
						// The text is emptied so a reused label shows nothing from its previous
						// use.
						texts [i].text = "";
						UIHelper.Uncull (texts [i].gameObject);
						texts [i].rectTransform.SetParent (this.poolObject, false);
						this.textLabelPool.Enqueue (texts [i]);
					}
				}
			}

			if (images != null)
			{
				for (int i = 0; i < images.Count; ++i)
				{
					if (images [i] != null)
					{
						// Both texture and material are dropped so a reused image starts blank.
						images [i].texture = null;
						images [i].material = null;
						UIHelper.Uncull (images [i].gameObject);
						images [i].rectTransform.SetParent (this.poolObject, false);
						this.imageLabelPool.Enqueue (images [i]);
					}
				}
			}

			if (prefabs != null)
			{
				for (int i = 0; i < prefabs.Count; ++i)
				{
					if (prefabs [i] != null)
					{
						// Instances are grouped by the Prefab they reference, so GetPrefab must be
						// asked with that same object. A null Prefab makes ContainsKey throw.
						if (!this.prefabPool.ContainsKey (prefabs [i].Prefab))
						{
							this.prefabPool.Add (prefabs [i].Prefab, new Queue<UIPoolComponent> ());
						}
						UIHelper.Uncull (prefabs [i].gameObject);
						prefabs [i].transform.SetParent (this.poolObject, false);
						// Only the first choice button found among the children is cleared before
						// pooling.
						UIChoiceButtonComponent button = prefabs [i].GetComponentInChildren<UIChoiceButtonComponent> ();
						if (button != null)
						{
							button.Clear ();
						}
						this.prefabPool [prefabs [i].Prefab].Enqueue (prefabs [i]);
					}
				}
			}
		}

		/// <summary>
		/// Adds the text label.
		/// </summary>
		/// <param name="label">Text label.</param>
		public void AddTextLabel (Text label)
		{
			if (label != null)
			{
				label.text = "";
				UIHelper.Uncull (label.gameObject);
				label.rectTransform.SetParent (this.poolObject, false);
				this.textLabelPool.Enqueue (label);
			}
		}

		/// <summary>
		/// Adds the image label.
		/// </summary>
		/// <param name="label">Image label.</param>
		public void AddImageLabel (RawImage label)
		{
			if (label != null)
			{
				label.texture = null;
				label.material = null;
				UIHelper.Uncull (label.gameObject);
				label.rectTransform.SetParent (this.poolObject, false);
				this.imageLabelPool.Enqueue (label);
			}
		}

		/// <summary>
		/// Gets a text label from the pool.
		/// </summary>
		/// <returns>The text label.</returns>
		public Text GetTextLabel ()
		{
			Text element = null;
			// Labels come back in the order they were added. Null means the pool is empty and the
			// caller must create one.
			if (this.textLabelPool.Count > 0)
			{
				element = this.textLabelPool.Dequeue ();
			}
			return element;
		}

		/// <summary>
		/// Gets an image label from the pool.
		/// </summary>
		/// <returns>The image label.</returns>
		public RawImage GetImageLabel ()
		{
			RawImage element = null;
			if (this.imageLabelPool.Count > 0)
			{
				element = this.imageLabelPool.Dequeue ();
			}
			return element;
		}

		/// <summary>
		/// Gets a prefab from the pool.
		/// </summary>
		/// <returns>The prefab.</returns>
		/// <param name="prefab">Prefab.</param>
		public UIPoolComponent GetPrefab (GameObject prefab)
		{
			UIPoolComponent element = null;
			// An unknown prefab and an empty queue both give null.
			if (this.prefabPool.ContainsKey (prefab) && this.prefabPool [prefab].Count > 0)
			{
				element = this.prefabPool [prefab].Dequeue ();
			}
			return element;
		}

		#endregion
	}
}
