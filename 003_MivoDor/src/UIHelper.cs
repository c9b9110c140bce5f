using System;
using System.Collections.Generic;
//
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
//
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Provides methods to create unity uis.
	/// </summary>
	public static class UIHelper
	{
		/// <summary>
		/// A single generator and settings object serve both CalculateTextSize overloads. They are
		/// created on first use, and each call overwrites the font, size and style.
		/// </summary>
		private static TextGenerator textGenerator;
		private static TextGenerationSettings textGenerationSettings;
		private static List<Shadow> shadowList = new List<Shadow>();

		/// <summary>
		/// Creates and initializes a new unity canvas.
		/// </summary>
		/// <returns>Returns the canvas component.</returns>
		public static Canvas CreateCanvas ()
		{
			// The canvas is parented under the core object without keeping world position, so it
			// takes on the parent's transform.
			GameObject canvasObject = new GameObject("_ORKCanvas", typeof(RectTransform));
			canvasObject.transform.SetParent(ORK.Core.GameObject.transform, false);
			canvasObject.layer = ORK.GUI.Settings.newUI.layer;
			Canvas canvas = canvasObject.AddComponent <Canvas>();
			if (ORK.GUI.Settings.newUI.useScreenSpaceCamera)
			{
				canvas.renderMode = RenderMode.ScreenSpaceCamera;
			}
			else
			{
				canvas.renderMode = RenderMode.ScreenSpaceOverlay;
			}
			canvas.pixelPerfect = ORK.GUI.Settings.newUI.pixelPerfect;
			canvas.sortingOrder = ORK.GUI.Settings.newUI.sortingOrder;
			// Without a GraphicRaycaster, no pointer events would reach the graphics on this
			// canvas.
			canvasObject.AddComponent<GraphicRaycaster>();
			
			return canvas;
		}
		/// <summary>
		/// Creates and initializes a new unity event system.
		/// </summary>
		/// <returns>Returns the event system component.</returns>
		public static EventSystem CreateEventSystem ()
		{
			GameObject eventObj = new GameObject("EventSystem");
			eventObj.transform.SetParent(ORK.Core.GameObject.transform, false);
			eventObj.layer = ORK.GUI.Settings.newUI.layer;
			EventSystem system = eventObj.AddComponent<EventSystem>();
			// Unity's built-in move, submit and cancel navigation events are turned off for this
			// event system.
			system.sendNavigationEvents = false;
			system.pixelDragThreshold = ORK.GUI.Settings.newUI.pixelDragThreshold;
			ORKInputModule inputModule = eventObj.AddComponent<ORKInputModule>();
			
			return system;
		}

		/// <summary>
		/// Creates a new gui layer.
		/// </summary>
		/// <returns>Returns the object of the new layer.</returns>
		/// <param name="name">Name of the layer.</param>
		/// <param name="parent">Parent object.</param>
		public static GameObject CreateLayer (string name, GameObject parent)
		{
			GameObject obj = new GameObject(name, typeof(RectTransform));
			if (parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			obj.layer = ORK.GUI.Settings.newUI.layer;
			RectTransform rect = obj.GetComponent<RectTransform>();
			if (rect == null)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			// Anchors spanning 0 to 1 with a zero size delta make the layer fill its parent
			// exactly, at any parent size.
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.anchoredPosition = Vector2.zero;
			rect.sizeDelta = Vector2.zero;
			return obj;
		}
		/// <summary>
		/// Creates a new gui layer, disables raycast.
		/// </summary>
		/// <returns>Returns the object of the new layer.</returns>
		/// <param name="name">Name of the layer.</param>
		/// <param name="parent">Parent object.</param>
		public static GameObject CreateImageLayer (string name, GameObject parent)
		{
			GameObject obj = new GameObject(name, typeof(RectTransform));
			if (parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			obj.layer = ORK.GUI.Settings.newUI.layer;
			RectTransform rect = obj.GetComponent<RectTransform>();
			if (rect == null)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.anchoredPosition = Vector2.zero;
			rect.sizeDelta = Vector2.zero;
			// The CanvasGroup turns off interaction and raycasts for the layer and all of its
			// children.
			CanvasGroup cg = obj.AddComponent<CanvasGroup>();
			cg.interactable = false;
			cg.blocksRaycasts = false;
			return obj;
		}
		/// <summary>
		/// Creates a new gui box object.
		/// </summary>
		/// <param name="box">The gui box.</param>
		/// <param name="parent">The parent object.</param>
		public static void CreateGUIBox(GUIBox box, GameObject parent)
		{
			// Rebuilding a box first destroys its previous UI object, so the box never owns two.
			if (box.uiComponent != null)
			{
				UnityWrapper.Destroy(box.uiComponent.gameObject);
			}

			GameObject gbobj = CreateBaseObject(box.Settings.name, box.windowRect, parent);
			// The box object starts inactive, and nothing in this method activates it.
			gbobj.SetActive(false);
			CanvasGroup objcg = gbobj.GetComponent<CanvasGroup>();
			if (objcg == null)
			{
				objcg = gbobj.AddComponent<CanvasGroup>();
			}
			box.uiComponent =  gbobj.AddComponent<GUIBoxComponent>();
			box.uiComponent.Clear();

			// The skin's content box prefab is used only when the box is set to show; otherwise an
			// empty RectTransform holder takes its place.
			GameObject contentbox = box.Settings.showBox ? box.Skins.contentBoxPrefab : null;
			if (contentbox != null)
			{
				UIPoolComponent fetchObj = ORK.GUI.NewUIPool.GetPrefab(contentbox);
				if (fetchObj != null)
				{
					box.gameObject = fetchObj.gameObject;
				}
				else
				{
					box.gameObject = GameObject.Instantiate<GameObject>(contentbox);
				}
				// auto unregister gameObject for contentBoxPrefab
				box.uiComponent.AddPrefabUnregister(contentbox, box.gameObject);
			}
			else
			{
				box.gameObject = new GameObject("Content Box", typeof(RectTransform));
				box.gameObject.layer = ORK.GUI.Settings.newUI.layer;
			}
			box.gameObject.transform.SetParent(gbobj.transform, false);

			RectTransform contentrect = box.gameObject.GetComponent<RectTransform>();
			if (contentrect == null)
			{
				contentrect = box.gameObject.AddComponent<RectTransform>();
			}
			// The content is anchored and pivoted at the top-left of the box, like the objects
			// made by CreateBaseObject.
			contentrect.anchorMin = new Vector2(0, 1);
			contentrect.anchorMax = new Vector2(0, 1);
			contentrect.pivot = new Vector2(0, 1);
			contentrect.localScale = Vector3.one;
			contentrect.anchoredPosition = Vector2.zero;

			box.uiComponent.Init(box, gbobj.GetComponent<RectTransform>(), contentrect, objcg);
			// Tooltips must not block raycasts, so the pointer still reaches whatever lies
			// underneath them.
			if (box.IsTooltip)
			{
				objcg.blocksRaycasts = false;
			}
		}
		/// <summary>
		/// Creates a new gui object.
		/// </summary>
		/// <returns>Returns the object.</returns>
		/// <param name="name">Name of the new object.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static GameObject CreateBaseObject (string name, Rect bounds, GameObject parent)
		{
			GameObject obj = new GameObject(name, typeof(RectTransform));
			if(parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			obj.layer = ORK.GUI.Settings.newUI.layer;
			RectTransform rect = obj.GetComponent<RectTransform>();
			if(rect == null)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			rect.anchorMin = new Vector2(0, 1);
			rect.anchorMax = new Vector2(0, 1);
			rect.pivot = new Vector2(0, 1);

			rect.localScale = Vector3.one;
			// The rect is anchored and pivoted at the parent's top-left corner. Unity UI y grows
			// upward while bounds.y grows downward, so y is negated: bounds (10, 20, 100, 30) give
			// anchoredPosition (10, -20) and size (100, 30).
			rect.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			rect.sizeDelta = new Vector2(bounds.width, bounds.height);
			return obj;
		}
		/// <summary>
		/// Instantiates a new gui object.
		/// </summary>
		/// <returns>Returns the object.</returns>
		/// <param name="prefab">The prefab.</param>
		/// <param name="name">Name of the new object.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">The parent object.</param>
		public static GameObject InstantiateObject (GameObject prefab, string name, Rect bounds, GameObject parent)
		{
			// Pooled instances are reused before anything is instantiated. Neither branch sets the
			// layer, so the object keeps the prefab's own layer.
			UIPoolComponent fetchObj = ORK.GUI.NewUIPool.GetPrefab(prefab);
			if (fetchObj != null)
			{
				fetchObj.gameObject.name = name;
				if(parent != null)
				{
					fetchObj.transform.SetParent(parent.transform, false);
				}
				RectTransform poolrect = fetchObj.gameObject.GetComponent<RectTransform>();
				if(poolrect == null)
				{
					poolrect = fetchObj.gameObject.AddComponent<RectTransform>();
				}
				poolrect.anchorMin = new Vector2(0, 1);
				poolrect.anchorMax = new Vector2(0, 1);
				poolrect.pivot = new Vector2(0, 1);
				poolrect.localScale = Vector3.one;
				poolrect.anchoredPosition = new Vector2(bounds.x, -bounds.y);
				poolrect.sizeDelta = new Vector2(bounds.width, bounds.height);
				return fetchObj.gameObject;
			}

			GameObject obj = GameObject.Instantiate<GameObject>(prefab);
			obj.name = name;
			if(parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			RectTransform rect = obj.GetComponent<RectTransform>();
			if(rect == null)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			rect.anchorMin = new Vector2(0, 1);
			rect.anchorMax = new Vector2(0, 1);
			rect.pivot = new Vector2(0, 1);

			rect.localScale = Vector3.one;
			rect.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			rect.sizeDelta = new Vector2(bounds.width, bounds.height);
			return obj;
		}
		/// <summary>
		/// Creates a new content panel.
		/// </summary>
		/// <returns>Returns the object.</returns>
		/// <param name="name">Name of the new object.</param>
		/// <param name="maskTexture">The texture used for masking, <c>null</c> if no texture.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static GameObject CreateContentPanel (string name, Texture maskTexture, Rect bounds, GameObject parent)
		{
			GameObject obj = new GameObject(name, typeof(RectTransform));
			if(parent != null)
			{
				obj.transform.SetParent(parent.transform, false);
			}
			obj.layer = ORK.GUI.Settings.newUI.layer;
			RectTransform rect = obj.GetComponent<RectTransform>();
			if(rect == null)
			{
				rect = obj.AddComponent<RectTransform>();
			}
			rect.anchorMin = new Vector2(0, 1);
			rect.anchorMax = new Vector2(0, 1);
			rect.pivot = new Vector2(0, 1);

			rect.localScale = Vector3.one;
			rect.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			rect.sizeDelta = new Vector2(bounds.width, bounds.height);

			// With a mask texture, the texture's shape clips the children and the texture itself
			// is not drawn. Without one, RectMask2D clips to the plain rectangle.
			if(maskTexture != null)
			{
				Mask mask = obj.AddComponent<Mask>();
				mask.showMaskGraphic = false;
				RawImage image = obj.AddComponent<RawImage>();
				image.texture = maskTexture;
			}
			else
			{
				obj.AddComponent<RectMask2D>();
			}

			return obj;
		}
		
		/// <summary>
		/// Adds the scroll rect component to a object.
		/// </summary>
		/// <returns>The ScrollRect component</returns>
		/// <param name="gameObject">Game object.</param>
		/// <param name="scrollSpeed">The scroll speed.</param>
		/// <param name="verticalScrolling">When set to <c>false</c> the scroll will be horizontal.</param>
		public static ScrollRect AddScrollRect (GameObject gameObject, float scrollSpeed, bool verticalScrolling)
		{
			ScrollRect scroll = gameObject.AddComponent<ScrollRect>();
			scroll.horizontal = false;
			scroll.vertical = verticalScrolling;
			// AutoHide hides the vertical scrollbar while the content fits inside the view.
			scroll.verticalScrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;
			scroll.scrollSensitivity = scrollSpeed;
			return scroll;
		}
		/// <summary>
		/// Adds the scrollbar to the scroll rect.
		/// </summary>
		/// <returns>The scrollbar game object.</returns>
		/// <param name="scroll">The scroll rect component.</param>
		/// <param name="padding">The padding between scrool rect and scroll bar.</param>
		/// <param name="scrollbarPrefab">The prefab used for the scroll bar.</param>
		/// <param name="parent">The parent game object.</param>
		public static GameObject AddScrollBar (ScrollRect scroll, float padding, GameObject scrollbarPrefab, GameObject parent)
		{
			GameObject scrollbar = null;
			if(scrollbarPrefab != null)
			{
				RectTransform scrollRect = scroll.GetComponent<RectTransform>();
				
				scrollbar = GameObject.Instantiate<GameObject>(scrollbarPrefab);
				scrollbar.name = "Vertical Scrollbar";
				if(parent != null)
				{
					scrollbar.transform.SetParent(parent.transform, false);
				}
				RectTransform scrollbarRect = scrollbar.GetComponent<RectTransform>();
				if(scrollbarRect == null)
				{
					scrollbarRect = scrollbar.AddComponent<RectTransform>();
				}
				scrollbarRect.anchorMin = new Vector2(0, 1);
				scrollbarRect.anchorMax = new Vector2(0, 1);
				scrollbarRect.pivot = new Vector2(0, 1);

				scrollbarRect.localScale = Vector3.one;
				// The scrollbar sits to the right of the scroll area, separated by the padding,
				// with the same top edge. For example, a scroll area at (10, -20) that is 200 wide
				// with padding 5 places the scrollbar at (215, -20). The scrollbar keeps its
				// prefab width and takes the scroll area's height.
				scrollbarRect.anchoredPosition = scrollRect.anchoredPosition + 
					new Vector2(scrollRect.sizeDelta.x + padding, 0f);
				scrollbarRect.sizeDelta = new Vector2(scrollbarRect.sizeDelta.x, scrollRect.sizeDelta.y);
				CanvasGroup group = ComponentHelper.Get <CanvasGroup>(scrollbar);
				group.interactable = true;
				// ignoreParentGroups stops a parent CanvasGroup that is non-interactive or
				// non-blocking from disabling the scrollbar.
				group.ignoreParentGroups = true;
				// add scrollbar
				scroll.verticalScrollbar = scrollbar.GetComponent<Scrollbar>();
			}
			return scrollbar;
		}
		/// <summary>
		/// Updates the scroll bar.
		/// </summary>
		/// <param name="scrollbar">The scroll bar game object.</param>
		/// <param name="scroll">The scroll component.</param>
		/// <param name="padding">The padding between scroll part and scroll bar.</param>
		public static void UpdateScrollBar (GameObject scrollbar, ScrollRect scroll, float padding)
		{
			if(scrollbar != null && scroll != null)
			{
				RectTransform scrollbarRect = scrollbar.GetComponent<RectTransform>();
				RectTransform scrollRect = scroll.GetComponent<RectTransform>();
				// This must run again whenever the scroll area moves or resizes; the scrollbar is
				// a sibling and does not follow it on its own.
				scrollbarRect.anchoredPosition = scrollRect.anchoredPosition + 
					new Vector2(scrollRect.sizeDelta.x + padding, 0f);
				scrollbarRect.sizeDelta = new Vector2(scrollbarRect.sizeDelta.x, scrollRect.sizeDelta.y);
			}
		}
		/// <summary>
		/// Sets the scroll content.
		/// </summary>
		/// <param name="scroll">The Scroll component.</param>
		/// <param name="content">The scroll content.</param>
		public static void SetScrollContent (ScrollRect scroll, RectTransform content)
		{
			if(scroll != null && content != null)
			{
				scroll.content = content;
				
				CanvasRenderer renderer = content.GetComponent<CanvasRenderer>();
				if(renderer == null)
				{
					content.gameObject.AddComponent<CanvasRenderer>();
				}
				// The content gets a fully transparent RawImage when it has no graphic, giving the
				// graphic raycaster a target across the whole content area. Without it, drags on
				// empty space would not reach the ScrollRect.
				MaskableGraphic graphic = content.GetComponent<MaskableGraphic>();
				if(graphic == null)
				{
					RawImage raw = content.gameObject.AddComponent<RawImage>();
					raw.color = new Color(0,0,0,0);
				}
			}
		}

		/// <summary>
		/// Creates a new text label in a new object.
		/// </summary>
		/// <returns>Returns the text component.</returns>
		/// <param name="text">Text to display.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="parent">Parent object.</param>
		public static Text CreateText (string text, Rect bounds, TextFormat textFormat, GameObject parent)
		{
			Text textComp = ORK.GUI.NewUIPool.GetTextLabel();
			if(textComp != null)
			{
				if(parent != null)
				{
					textComp.rectTransform.SetParent(parent.transform, false);
				}
				// Pooled labels may come back inactive and must be reactivated before use.
				if(!textComp.rectTransform.gameObject.activeSelf)
				{
					textComp.rectTransform.gameObject.SetActive(true);
				}
				textComp.rectTransform.anchorMin = new Vector2(0, 1);
				textComp.rectTransform.anchorMax = new Vector2(0, 1);
				textComp.rectTransform.pivot = new Vector2(0, 1);

				textComp.rectTransform.localScale = Vector3.one;
				// Resets any tint left on the renderer by an earlier use of the pooled label.
				textComp.canvasRenderer.SetColor(Color.white);
				UpdateText(textComp, text, bounds, textFormat);
			}
			else
			{
				// A newly made label gets the same settings UpdateText would apply, so a label
				// created here and a pooled one end up identical.
				GameObject go = CreateBaseObject("Text", bounds, parent);
				go.AddComponent<CanvasRenderer>();
				textComp = go.AddComponent<Text>();
				textComp.text = text;
				// Overflow keeps the text from being wrapped or clipped by the rect; its size
				// comes from CalculateTextSize.
				textComp.horizontalOverflow = HorizontalWrapMode.Overflow;
				textComp.verticalOverflow = VerticalWrapMode.Overflow;
				textComp.font = textFormat.font != null ? textFormat.font : (Font)ORK.GUI.Settings.newUI.defaultFont;
				textComp.fontSize = textFormat.fontSize;
				textComp.fontStyle = textFormat.fontStyle;
				textComp.color = textFormat.GetTextColor();
				// Alignment is always MiddleLeft, whatever the format says.
				textComp.alignment = TextAnchor.MiddleLeft;
				if (textFormat.showShadow)
				{
					Shadow shadow = textComp.gameObject.AddComponent<Shadow>();
					shadow.effectColor = textFormat.GetShadowColor();
					// The offset's y is negated for the same reason as the bounds, so a positive
					// shadowOffset.y moves the shadow down on screen.
					shadow.effectDistance = new Vector2(textFormat.shadowOffset.x, -textFormat.shadowOffset.y);
				}
				if (textFormat.showOutline)
				{
					Outline outline = textComp.gameObject.AddComponent<Outline>();
					outline.effectColor = textFormat.GetOutlineColor();
					outline.effectDistance = new Vector2(textFormat.outlineOffset.x, -textFormat.outlineOffset.y);
				}
			}
			return textComp;
		}

		/// <summary>
		/// Creates a new forced image in a new object.
		/// Forced images have no pooling system and disabled raycasting.
		/// </summary>
		/// <returns>Returns the image component.</returns>
		/// <param name="texture">Texture to display.</param>
		/// <param name="material">The material.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static RawImage CreateImageForce(Texture texture, Material material, Rect bounds, GameObject parent)
		{
			GameObject go = CreateBaseObject("Image", bounds, parent);
			go.AddComponent<CanvasRenderer>();
			RawImage image = go.AddComponent<RawImage>();
			image.texture = texture;
			if (material != null)
			{
				// This writes into the passed material itself, so every graphic sharing that
				// material shows the new texture.
				material.mainTexture = texture;
			}
			image.material = material;
			// Forced images never catch pointer events.
			image.raycastTarget = false;
			return image;
		}
		/// <summary>
		/// Creates a new forced clipped image in a new object.
		/// Forced images have no pooling system and disabled raycasting.
		/// </summary>
		/// <returns>Returns the image component.</returns>
		/// <param name="texture">Texture to display.</param>
		/// <param name="material">The material.</param>
		/// <param name="texCoords">Clip bounds.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static RawImage CreateImageForce(Texture texture, Material material, Rect texCoords, Rect bounds, GameObject parent)
		{
			GameObject go = CreateBaseObject("Image", bounds, parent);
			go.AddComponent<CanvasRenderer>();
			RawImage image = go.AddComponent<RawImage>();
			image.texture = texture;
			if (material != null)
			{
				material.mainTexture = texture;
			}
			image.material = material;
			image.uvRect = texCoords;
			image.raycastTarget = false;
			return image;
		}
		/// <summary>
		/// Creates a new image in a new object.
		/// </summary>
		/// <returns>Returns the image component.</returns>
		/// <param name="texture">Texture to display.</param>
		/// <param name="material">The material.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static RawImage CreateImage (Texture texture, Material material, Rect bounds, GameObject parent)
		{
			RawImage imageComp = ORK.GUI.NewUIPool.GetImageLabel();
			if(imageComp != null)
			{
				if(parent != null)
				{
					imageComp.rectTransform.SetParent(parent.transform, false);
				}
				if(!imageComp.rectTransform.gameObject.activeSelf)
				{
					imageComp.rectTransform.gameObject.SetActive(true);
				}
				imageComp.rectTransform.anchorMin = new Vector2(0, 1);
				imageComp.rectTransform.anchorMax = new Vector2(0, 1);
				imageComp.rectTransform.pivot = new Vector2(0, 1);

				imageComp.rectTransform.localScale = Vector3.one;
				imageComp.canvasRenderer.SetColor(Color.white);
				// UpdateImage does not change raycastTarget, so a pooled image keeps whatever
				// value it already had.
				UpdateImage(imageComp, texture, material, bounds);
			}
			else
			{
				GameObject go = CreateBaseObject("Image", bounds, parent);
				go.AddComponent<CanvasRenderer>();
				imageComp = go.AddComponent<RawImage>();
				imageComp.texture = texture;
				if (material != null)
				{
					material.mainTexture = texture;
				}
				imageComp.material = material;
				// Without clip bounds, the whole texture is shown.
				imageComp.uvRect = new Rect(0, 0, 1, 1);
				imageComp.raycastTarget = false;
			}
			return imageComp;
		}
		/// <summary>
		/// Creates a new clipped image in a new object.
		/// </summary>
		/// <returns>Returns the image component.</returns>
		/// <param name="texture">Texture to display.</param>
		/// <param name="material">The material.</param>
		/// <param name="texCoords">Clip bounds.</param>
		/// <param name="bounds">Bounds of the new object.</param>
		/// <param name="parent">Parent object.</param>
		public static RawImage CreateImage (Texture texture, Material material, Rect texCoords, Rect bounds, GameObject parent)
		{
			RawImage imageComp = ORK.GUI.NewUIPool.GetImageLabel();
			if(imageComp != null)
			{
				if(parent != null)
				{
					imageComp.rectTransform.SetParent(parent.transform, false);
				}
				if(!imageComp.rectTransform.gameObject.activeSelf)
				{
					imageComp.rectTransform.gameObject.SetActive(true);
				}
				imageComp.rectTransform.anchorMin = new Vector2(0, 1);
				imageComp.rectTransform.anchorMax = new Vector2(0, 1);
				imageComp.rectTransform.pivot = new Vector2(0, 1);

				imageComp.rectTransform.localScale = Vector3.one;
				imageComp.canvasRenderer.SetColor(Color.white);
				UpdateImage(imageComp, texture, material, texCoords, bounds);
			}
			else
			{
				GameObject go = CreateBaseObject("Image", bounds, parent);
				go.AddComponent<CanvasRenderer>();
				imageComp = go.AddComponent<RawImage>();
				imageComp.texture = texture;
				if (material != null)
				{
					material.mainTexture = texture;
				}
				imageComp.material = material;
				imageComp.uvRect = texCoords;
				imageComp.raycastTarget = false;
			}
			return imageComp;
		}
		
		/// <summary>
		/// Sets the bounds of a transform.
		/// </summary>
		/// <param name="rect">The rect transform.</param>
		/// <param name="bounds">The new bounds.</param>
		public static void UpdateBounds (RectTransform rect, Rect bounds)
		{
			rect.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			rect.sizeDelta = new Vector2(bounds.width, bounds.height);
		}
		
		/**
		 * Private method for getting the pure shadow component.
		 */
		private static Shadow GetShadow(GameObject gameObject)
		{
			// The shared static list is refilled on every call instead of allocating a new one, so
			// this method is not reentrant.
			gameObject.GetComponents<Shadow>(shadowList);
			for (int i = 0; i < shadowList.Count; ++i)
			{
				// Outline derives from Shadow, so GetComponents<Shadow> also returns outlines;
				// they are skipped so that only a plain Shadow is returned, or null if there is
				// none.
				if (!(shadowList[i] is Outline))
				{
					return shadowList[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Updates the text format.
		/// </summary>
		/// <param name="textComp">The text component.</param>
		/// <param name="textFormat">The new text format.</param>
		public static void UpdateTextFormat (Text textComp, TextFormat textFormat)
		{
			textComp.font = textFormat.font != null ? textFormat.font : (Font)ORK.GUI.Settings.newUI.defaultFont;
			textComp.fontSize = textFormat.fontSize;
			textComp.fontStyle = textFormat.fontStyle;
			textComp.color = textFormat.GetTextColor();
			textComp.alignment = TextAnchor.MiddleLeft;
			if (textFormat.showShadow)
			{
				Shadow shadow = GetShadow(textComp.gameObject);
				if (shadow == null)
				{
					shadow = textComp.gameObject.AddComponent<Shadow>();
				}
				// The shadow is re-enabled because a label taken from the pool may have had it
				// turned off by an earlier format.
				shadow.enabled = true;
				shadow.effectColor = textFormat.GetShadowColor();
				shadow.effectDistance = new Vector2(textFormat.shadowOffset.x, -textFormat.shadowOffset.y);
			}
			else
			{
				// The shadow is disabled rather than destroyed, so a reused label keeps the
				// component for the next format that needs it.
				Shadow shadow = GetShadow(textComp.gameObject);
				if (shadow != null)
				{
					shadow.enabled = false;
				}
			}
			if (textFormat.showOutline)
			{
				Outline outline = textComp.gameObject.GetComponent<Outline>();
				if (outline == null)
				{
					outline = textComp.gameObject.AddComponent<Outline>();
				}
				outline.enabled = true;
				outline.effectColor = textFormat.GetOutlineColor();
				outline.effectDistance = new Vector2(textFormat.outlineOffset.x, -textFormat.outlineOffset.y);
			}
			else
			{
				// Outlines are handled like shadows: disabled, never removed.
				Outline outline = textComp.gameObject.GetComponent<Outline>();
				if (outline != null)
				{
					outline.enabled = false;
				}
			}
		}

		/// <summary>
		/// Updates the text label.
		/// </summary>
		/// <param name="textComp">The Text component.</param>
		/// <param name="text">The new text content.</param>
		/// <param name="bounds">The new bounds.</param>
		/// <param name="textFormat">The new text format.</param>
		public static void UpdateText (Text textComp, string text, Rect bounds, TextFormat textFormat)
		{
			// The Vector3 converts implicitly to Vector2, and z is dropped.
			textComp.rectTransform.anchoredPosition = new Vector3(bounds.x, -bounds.y, 0);
			textComp.rectTransform.sizeDelta = new Vector2(bounds.width, bounds.height);
			// Pooled components may have been disabled when they were returned to the pool.
			textComp.enabled = true;

			textComp.text = text;
			textComp.horizontalOverflow = HorizontalWrapMode.Overflow;
			textComp.verticalOverflow = VerticalWrapMode.Overflow;
			UpdateTextFormat(textComp, textFormat);
		}
		/// <summary>
		/// Updates the image.
		/// </summary>
		/// <param name="image">The image component.</param>
		/// <param name="texture">The new texture.</param>
		/// <param name="material">The new material.</param>
		/// <param name="bounds">The new bounds.</param>
		public static void UpdateImage (RawImage image, Texture texture, Material material, Rect bounds)
		{
			image.rectTransform.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			image.rectTransform.sizeDelta = new Vector2(bounds.width, bounds.height);
			image.enabled = true;

			image.texture = texture;
			if (material != null)
			{
				material.mainTexture = texture;
			}
			image.material = material;
			image.uvRect = new Rect(0, 0, 1, 1);
		}
		/// <summary>
		/// Updates the image.
		/// </summary>
		/// <param name="image">The image component.</param>
		/// <param name="texture">The new texture.</param>
		/// <param name="material">The new material.</param>
		/// <param name="texCoords">The new clip bounds.</param>
		/// <param name="bounds">The new bounds.</param>
		public static void UpdateImage (RawImage image, Texture texture, Material material, Rect texCoords, Rect bounds)
		{
			image.rectTransform.anchoredPosition = new Vector2(bounds.x, -bounds.y);
			image.rectTransform.sizeDelta = new Vector2(bounds.width, bounds.height);
			image.enabled = true;

			image.texture = texture;
			if (material != null)
			{
				material.mainTexture = texture;
			}
			image.material = material;
			image.uvRect = texCoords;
		}

		/// <summary>
		/// Calculates the text size that a formatted text content would use.
		/// </summary>
		/// <returns>The text size.</returns>
		/// <param name="text">The text content.</param>
		/// <param name="textFormat">The text format.</param>
		public static Vector2 CalculateTextSize(string text, ref TextFormat textFormat)
		{
			// The fixed settings are set only once. Overflow in both directions makes the
			// preferred width that of the widest line and the preferred height cover every line,
			// which matches how labels are set up in UpdateText and CreateText.
			if (textGenerator == null)
			{
				textGenerator = new TextGenerator();
				// create generation settings
				textGenerationSettings = new TextGenerationSettings();
				textGenerationSettings.lineSpacing = 1;
				textGenerationSettings.generateOutOfBounds = true;
				textGenerationSettings.resizeTextForBestFit = false;
				textGenerationSettings.updateBounds = true;
				textGenerationSettings.scaleFactor = 1;
				textGenerationSettings.horizontalOverflow = HorizontalWrapMode.Overflow;
				textGenerationSettings.verticalOverflow = VerticalWrapMode.Overflow;
			}
			// A null font in the format falls back to the configured default font, the same rule
			// UpdateTextFormat uses, so measured and displayed text use the same font.
			if (textFormat.font != null)
			{
				textGenerationSettings.font = textFormat.font;
			}
			else
			{
				textGenerationSettings.font = (Font)ORK.GUI.Settings.newUI.defaultFont;
			}
			textGenerationSettings.fontSize = textFormat.fontSize;
			textGenerationSettings.fontStyle = textFormat.fontStyle;

			// since the text generator instance is used in a bunch of places we have to reuse it
			return new Vector2(textGenerator.GetPreferredWidth(text, textGenerationSettings), textGenerator.GetPreferredHeight(text, textGenerationSettings));
		}

		/// <summary>
		/// Calculates the text size that a formatted text content would use.
		/// </summary>
		/// <returns>The text size.</returns>
		/// <param name="text">The text content.</param>
		/// <param name="textFormat">The text format.</param>
		public static Vector2 CalculateTextSize (string text, TextFormatSetting textFormat)
		{
			if (textGenerator == null)
			{
				textGenerator = new TextGenerator();
				// create generation settings
				textGenerationSettings = new TextGenerationSettings();
				textGenerationSettings.lineSpacing = 1;
				textGenerationSettings.generateOutOfBounds = true;
				textGenerationSettings.resizeTextForBestFit = false;
				textGenerationSettings.updateBounds = true;
				textGenerationSettings.scaleFactor = 1;
				textGenerationSettings.horizontalOverflow = HorizontalWrapMode.Overflow;
				textGenerationSettings.verticalOverflow = VerticalWrapMode.Overflow;
			}
			var font = (Font)textFormat.font;
			if (font != null)
			{
				textGenerationSettings.font = font;
			}
			else
			{
				textGenerationSettings.font = (Font)ORK.GUI.Settings.newUI.defaultFont;
			}
			textGenerationSettings.fontSize = textFormat.fontSize;
			textGenerationSettings.fontStyle = textFormat.fontStyle;

			// since the text generator instance is used in a bunch of places we have to reuse it
			return new Vector2(textGenerator.GetPreferredWidth(text, textGenerationSettings), textGenerator.GetPreferredHeight(text, textGenerationSettings));
		}

		/// <summary>
		/// Adds empty canvas group with interaction and raycast turned of.
		/// </summary>
		/// <param name="gameObject">The Game Object.</param>
		public static void AddNonRaycast(GameObject gameObject)
		{
			// Every child under this object becomes non-interactive and lets raycasts pass
			// through.
			CanvasGroup group = ComponentHelper.Get<CanvasGroup>(gameObject);
			group.interactable = false;
			group.blocksRaycasts = false;
		}

		/// <summary>
		/// Renders a pool object, prevents culling.
		/// </summary>
		/// <param name="gameObject">The Game Object.</param>
		public static void Uncull (GameObject gameObject)
		{
			// Only the first CanvasRenderer found, on the object itself or a child, is affected.
			// Turning culling off forces it to render.
			var rend = gameObject.GetComponentInChildren<CanvasRenderer>();
			if (rend != null)
			{
				rend.cull = false;
			}
		}
	}
}
