// Stand-in for the engine: canvases, UI components, UI events and event system (they draw nothing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>How a canvas is drawn.</summary>
	public enum RenderMode
	{
		ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2
	}

	/// <summary>What text does beyond its width.</summary>
	public enum HorizontalWrapMode
	{
		Wrap = 0, Overflow = 1
	}

	/// <summary>What text does beyond its height.</summary>
	public enum VerticalWrapMode
	{
		Truncate = 0, Overflow = 1
	}

	/// <summary>The root of a UI.</summary>
	public sealed class Canvas : Behaviour
	{
		/// <summary>How the canvas is drawn.</summary>
		public RenderMode renderMode { get; set; }

		/// <summary>The camera of a camera-space canvas.</summary>
		public Camera worldCamera { get; set; }

		/// <summary>The distance of a camera-space canvas to its camera.</summary>
		public float planeDistance { get; set; } = 100;

		/// <summary>Snaps elements to pixels.</summary>
		public bool pixelPerfect { get; set; }

		/// <summary>The drawing order among canvases.</summary>
		public int sortingOrder { get; set; }
	}

	/// <summary>Alpha and interaction of a UI part and its children.</summary>
	public sealed class CanvasGroup : Behaviour
	{
		/// <summary>The alpha (0..1).</summary>
		public float alpha { get; set; } = 1;

		/// <summary>The elements can be used.</summary>
		public bool interactable { get; set; } = true;

		/// <summary>The elements receive raycasts.</summary>
		public bool blocksRaycasts { get; set; } = true;

		/// <summary>Parent groups have no effect.</summary>
		public bool ignoreParentGroups { get; set; }
	}

	/// <summary>Draws a UI element (nothing here).</summary>
	public sealed class CanvasRenderer : Component
	{
		/// <summary>Culled renderers draw nothing.</summary>
		public bool cull { get; set; }

		/// <summary>Sets the tint (nothing is drawn here).</summary>
		public void SetColor(Color color)
		{
		}
	}

	/// <summary>The settings of a text generation.</summary>
	public struct TextGenerationSettings
	{
		/// <summary>The font.</summary>
		public Font font;

		/// <summary>The font size.</summary>
		public int fontSize;

		/// <summary>The font style.</summary>
		public FontStyle fontStyle;

		/// <summary>The line spacing.</summary>
		public float lineSpacing;

		/// <summary>The scale factor.</summary>
		public float scaleFactor;

		/// <summary>Characters beyond the bounds are generated.</summary>
		public bool generateOutOfBounds;

		/// <summary>The text is resized to fit.</summary>
		public bool resizeTextForBestFit;

		/// <summary>The bounds are updated.</summary>
		public bool updateBounds;

		/// <summary>Horizontal overflow.</summary>
		public HorizontalWrapMode horizontalOverflow;

		/// <summary>Vertical overflow.</summary>
		public VerticalWrapMode verticalOverflow;
	}

	/// <summary>Measures text: each character half the font size wide, lines 1.2 font sizes high.</summary>
	public sealed class TextGenerator
	{
		/// <summary>The width of the widest line.</summary>
		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			int size = settings.fontSize > 0 ? settings.fontSize : 14;
			float width = 0;
			foreach(string line in (str ?? "").Split('\n'))
			{
				width = Math.Max(width, line.Length * size * 0.5f);
			}
			return width * (settings.scaleFactor > 0 ? settings.scaleFactor : 1);
		}

		/// <summary>The height of all lines.</summary>
		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			int size = settings.fontSize > 0 ? settings.fontSize : 14;
			int lines = (str ?? "").Split('\n').Length;
			return lines * size * 1.2f * (settings.lineSpacing > 0 ? settings.lineSpacing : 1) * (settings.scaleFactor > 0 ? settings.scaleFactor : 1);
		}
	}
}

namespace UnityEngine.Events
{
	/// <summary>A callback with one argument.</summary>
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>A list of callbacks with one argument.</summary>
	[Serializable]
	public class UnityEvent<T0>
	{
		private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		/// <summary>Adds a callback.</summary>
		public void AddListener(UnityAction<T0> call)
		{
			this.listeners.Add(call);
		}

		/// <summary>Removes a callback.</summary>
		public void RemoveListener(UnityAction<T0> call)
		{
			this.listeners.Remove(call);
		}

		/// <summary>Calls all callbacks.</summary>
		public void Invoke(T0 arg0)
		{
			foreach(UnityAction<T0> call in this.listeners.ToArray())
			{
				call(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>The base of UI behaviours.</summary>
	public class UIBehaviour : MonoBehaviour
	{
	}

	/// <summary>The base of input modules of the event system.</summary>
	public abstract class BaseInputModule : UIBehaviour
	{
	}

	/// <summary>The input module for keyboard, mouse and controllers.</summary>
	public class StandaloneInputModule : BaseInputModule
	{
	}

	/// <summary>Data of an event of the event system.</summary>
	public class BaseEventData
	{
	}

	/// <summary>Data of a pointer event.</summary>
	public class PointerEventData : BaseEventData
	{
	}

	/// <summary>Receives pointer enter events.</summary>
	public interface IPointerEnterHandler
	{
		/// <summary>The pointer entered.</summary>
		void OnPointerEnter(PointerEventData eventData);
	}

	/// <summary>Receives pointer exit events.</summary>
	public interface IPointerExitHandler
	{
		/// <summary>The pointer left.</summary>
		void OnPointerExit(PointerEventData eventData);
	}

	/// <summary>Sends input events to the UI; no pointer here.</summary>
	public class EventSystem : UIBehaviour
	{
		/// <summary>Navigation events are sent.</summary>
		public bool sendNavigationEvents { get; set; } = true;

		/// <summary>The drag threshold in pixels.</summary>
		public int pixelDragThreshold { get; set; } = 10;

		/// <summary>True if the pointer is over a UI object (never: nothing is drawn).</summary>
		public bool IsPointerOverGameObject()
		{
			return false;
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	/// <summary>A drawn UI element.</summary>
	public class Graphic : UIBehaviour
	{
		/// <summary>The tint.</summary>
		public virtual Color color { get; set; } = Color.white;

		/// <summary>The material (null = default).</summary>
		public virtual Material material { get; set; }

		/// <summary>The element receives raycasts.</summary>
		public virtual bool raycastTarget { get; set; } = true;

		/// <summary>The rect transform.</summary>
		public RectTransform rectTransform { get { return this.transform as RectTransform; } }

		/// <summary>The canvas renderer of the object.</summary>
		public CanvasRenderer canvasRenderer
		{
			get { return this.GetComponent<CanvasRenderer>() ?? this.gameObject.AddComponent<CanvasRenderer>(); }
		}
	}

	/// <summary>A graphic a mask can clip.</summary>
	public class MaskableGraphic : Graphic
	{
	}

	/// <summary>A text label.</summary>
	public class Text : MaskableGraphic
	{
		/// <summary>The text.</summary>
		public virtual string text { get; set; } = "";

		/// <summary>The font.</summary>
		public Font font { get; set; }

		/// <summary>The font size.</summary>
		public int fontSize { get; set; } = 14;

		/// <summary>The font style.</summary>
		public FontStyle fontStyle { get; set; }

		/// <summary>The alignment.</summary>
		public TextAnchor alignment { get; set; }

		/// <summary>Horizontal overflow.</summary>
		public HorizontalWrapMode horizontalOverflow { get; set; }

		/// <summary>Vertical overflow.</summary>
		public VerticalWrapMode verticalOverflow { get; set; }
	}

	/// <summary>An image of a texture.</summary>
	public class RawImage : MaskableGraphic
	{
		/// <summary>The texture.</summary>
		public Texture texture { get; set; }

		/// <summary>The part of the texture shown (0..1).</summary>
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}

	/// <summary>A shadow behind a graphic.</summary>
	public class Shadow : UIBehaviour
	{
		/// <summary>The colour.</summary>
		public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);

		/// <summary>The offset.</summary>
		public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
	}

	/// <summary>An outline around a graphic.</summary>
	public class Outline : Shadow
	{
	}

	/// <summary>Clips children to a graphic.</summary>
	public class Mask : UIBehaviour
	{
		/// <summary>The graphic of the mask is drawn too.</summary>
		public bool showMaskGraphic { get; set; } = true;
	}

	/// <summary>Clips children to the rectangle.</summary>
	public class RectMask2D : UIBehaviour
	{
	}

	/// <summary>Sends pointer events to graphics.</summary>
	public class GraphicRaycaster : UIBehaviour
	{
	}

	/// <summary>A UI element that can be used.</summary>
	public class Selectable : UIBehaviour
	{
	}

	/// <summary>A scrollbar.</summary>
	public class Scrollbar : Selectable
	{
	}

	/// <summary>A slider between a minimum and maximum.</summary>
	public class Slider : Selectable
	{
		private float current;

		/// <summary>The minimum.</summary>
		public float minValue { get; set; }

		/// <summary>The maximum.</summary>
		public float maxValue { get; set; } = 1;

		/// <summary>Only whole numbers.</summary>
		public bool wholeNumbers { get; set; }

		/// <summary>Called when the value changes.</summary>
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		/// <summary>The value, clamped to minimum and maximum; a change calls onValueChanged.</summary>
		public float value
		{
			get { return this.current; }
			set
			{
				float v = Mathf.Clamp(this.wholeNumbers ? Mathf.Round(value) : value, this.minValue, this.maxValue);
				if(v != this.current)
				{
					this.current = v;
					this.onValueChanged.Invoke(v);
				}
			}
		}

		/// <summary>The event of a value change.</summary>
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}
	}

	/// <summary>Scrolls its content.</summary>
	public class ScrollRect : UIBehaviour
	{
		/// <summary>When a scrollbar shows.</summary>
		public enum ScrollbarVisibility
		{
			Permanent = 0, AutoHide = 1, AutoHideAndExpandViewport = 2
		}

		/// <summary>The content.</summary>
		public RectTransform content { get; set; }

		/// <summary>Scrolls horizontally.</summary>
		public bool horizontal { get; set; } = true;

		/// <summary>Scrolls vertically.</summary>
		public bool vertical { get; set; } = true;

		/// <summary>The scroll speed.</summary>
		public float scrollSensitivity { get; set; } = 1;

		/// <summary>The vertical scrollbar.</summary>
		public Scrollbar verticalScrollbar { get; set; }

		/// <summary>When the vertical scrollbar shows.</summary>
		public ScrollbarVisibility verticalScrollbarVisibility { get; set; }
	}
}
