/*
 * Holds the lists of images drawn behind and in front of a HUD's box, and draws them in two ways.
 * ShowBackground and ShowForeground paint each image relative to a window rect, while
 * CreateBackground and CreateForeground build one GameObject per image for a GUIBox. SetData also
 * converts saved data from an older single-image format into one-element arrays.
 */
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Image settings for HUDs.
	/// </summary>
	public class HUDImageSettings : BaseData
	{
		/// <summary>
		/// Both arrays start empty, so every draw and create loop does nothing when no image is
		/// set.
		/// </summary>
		[ORKEditorInfo("Image Settings", "A HUD can display a background and a foreground image.\nThe background image will be displayed behind all elements and the GUI box.\nThe foreground image will be displayed in front of all element and the GUI box.", "")]
		[ORKEditorArray(false, "Add Background Image", "Adds a background image to this HUD.", "", "Remove", "Removes this background image.", "", isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Background Image", "Define the image and position of the background image.", "" })]
		public RelativeImage[] backgroundImage = new RelativeImage[0];
		
		[ORKEditorInfo(endFoldout = true, separator = true)]
		[ORKEditorArray(false, "Add Foreground Image", "Adds a foreground image to this HUD.", "", "Remove", "Removes this foreground image.", "", isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Foreground Image", "Define the image and position of the foreground image.", "" })]
		public RelativeImage[] foregroundImage = new RelativeImage[0];
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDImageSettings"/> class.
		/// </summary>
		public HUDImageSettings()
		{
		}
		
		
		/// <summary>
		/// Sets old content.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base load runs first so the arrays hold the saved values; the older keys below
			// may then replace them.
			base.SetData(data);
			
			// The older keys are read only when a boolean "showBackground" entry exists, and the
			// foreground keys are also checked inside this same block.
			if (data.Contains<bool>("showBackground") == true)
			{
				bool t = false;
				data.Get("showBackground", ref t);
				if (t == true)
				{
					// A true flag replaces whatever array was loaded with exactly one image, built
					// from the old bgImage data and its anchor settings; a false flag leaves the
					// loaded array as it is.
					this.backgroundImage = new RelativeImage[1];
					this.backgroundImage[0] = new RelativeImage();
					this.backgroundImage[0].SetData(data.GetFile("bgImage"));
					data.Get("bgRelative", ref this.backgroundImage[0].isRelative);
					data.Get<TextAnchor>("bgRelativeTo", ref this.backgroundImage[0].relativeTo);
				}
				
				// Reset so that a missing "showForeground" key counts as false instead of reusing
				// the background flag.
				t = false;
				data.Get("showForeground", ref t);
				if (t == true)
				{
					this.foregroundImage = new RelativeImage[1];
					this.foregroundImage[0] = new RelativeImage();
					this.foregroundImage[0].SetData(data.GetFile("fgImage"));
					data.Get("fgRelative", ref this.foregroundImage[0].isRelative);
					data.Get<TextAnchor>("fgRelativeTo", ref this.foregroundImage[0].relativeTo);
				}
			}
		}
		
		/// <summary>
		/// Shows the background.
		/// </summary>
		/// <param name="windowRect">Window rect.</param>
		public void ShowBackground(Rect windowRect)
		{
			for (int n = 0; n < this.backgroundImage.Length; n++)
			{
				this.backgroundImage[n].ShowRelative(windowRect);
			}
		}
		
		/// <summary>
		/// Shows the foreground.
		/// </summary>
		/// <param name="windowRect">Window rect.</param>
		public void ShowForeground(Rect windowRect)
		{
			for (int n = 0; n < this.foregroundImage.Length; n++)
			{
				this.foregroundImage[n].ShowRelative(windowRect);
			}
		}
		
		/// <summary>
		/// Creates the background.
		/// </summary>
		/// <returns>The background.</returns>
		/// <param name="box">Box.</param>
		public GameObject[] CreateBackground(GUIBox box)
		{
			// The result is parallel to backgroundImage: value[n] is the object created for
			// backgroundImage[n]. An empty list gives an empty array, not null.
			GameObject[] value = new GameObject[this.backgroundImage.Length];
			for (int n = 0; n < this.backgroundImage.Length; n++)
			{
				value[n] = this.backgroundImage[n].CreateRelative(box, 0);
			}
			return value;
		}
		
		/// <summary>
		/// Creates the foreground.
		/// </summary>
		/// <returns>The foreground.</returns>
		/// <param name="box">Box.</param>
		public GameObject[] CreateForeground(GUIBox box)
		{
			GameObject[] value = new GameObject[this.foregroundImage.Length];
			for (int n = 0; n < this.foregroundImage.Length; n++)
			{
				// Passes 1 as the second argument where CreateBackground passes 0; otherwise the
				// two methods work the same way.
				value[n] = this.foregroundImage[n].CreateRelative(box, 1);
			}
			return value;
		}
	}
}
