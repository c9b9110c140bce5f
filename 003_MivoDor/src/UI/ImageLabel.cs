using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.UI
{
	/// <summary>
	/// A class to handle images as labels.
	/// </summary>
	public class ImageLabel : BaseLabel
	{
		#region Variables

		public Texture image;
		public Material material;
		public Rect texCoords;
		public ScaleMode scaleMode = ScaleMode.StretchToFill;
		public bool alphaBlend = true;
		/// <summary>
		/// An aspect of 0 lets the GUI use the texture's own aspect ratio.
		/// </summary>
		public float imageAspect = 0;
		/// <summary>
		/// Chooses between texture coordinate drawing and scale mode drawing. Every Update overload
		/// sets it, according to whether coordinates are given.
		/// </summary>
		public bool useTexCoords = false;

		#endregion
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageLabel"/> class.
		/// </summary>
		/// <param name="image">image.</param>
		/// <param name="bounds">The bounds of the image.</param>
		public ImageLabel(Texture image, Rect bounds)
		{
			this.Update(image, bounds);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageLabel"/> class.
		/// </summary>
		/// <param name="image">image.</param>
		/// <param name="bounds">The bounds of the image.</param>
		/// <param name="scaleMode">Scale mode.</param>
		/// <param name="alphaBlend">If set to <c>true</c> alpha blend.</param>
		/// <param name="imageAspect">Image aspect.</param>
		public ImageLabel(Texture image, Rect bounds, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			this.Update(image, bounds, scaleMode, alphaBlend, imageAspect);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageLabel"/> class.
		/// </summary>
		/// <param name="image">image.</param>
		/// <param name="bounds">The bounds of the image.</param>
		/// <param name="texCoords">Tex coords of the image.</param>
		/// <param name="alphaBlend">If set to <c>true</c> alpha blend.</param>
		public ImageLabel(Texture image, Rect bounds, Rect texCoords, bool alphaBlend)
		{
			this.Update(image, bounds, texCoords, alphaBlend);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageLabel"/> class.
		/// </summary>
		/// <param name="image">image.</param>
		/// <param name="bounds">The bounds of the image.</param>
		/// <param name="material">Material.</param>
		public ImageLabel(Texture image, Rect bounds, Material material)
		{
			this.Update(image, bounds, material);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ImageLabel"/> class.
		/// </summary>
		/// <param name="image">image.</param>
		/// <param name="bounds">The bounds of the image.</param>
		/// <param name="texCoords">Tex coords.</param>
		/// <param name="material">Material.</param>
		public ImageLabel(Texture image, Rect bounds, Rect texCoords, Material material)
		{
			this.Update(image, bounds, texCoords, material);
		}
		

		public void Update(Texture image, Rect bounds)
		{
			this.image = image;
			this.bounds = bounds;
			this.useTexCoords = false;
		}
		public void Update(Texture image, Rect bounds, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			this.image = image;
			this.bounds = bounds;
			this.scaleMode = scaleMode;
			this.alphaBlend = alphaBlend;
			this.imageAspect = imageAspect;
			this.useTexCoords = false;
		}
		
		public void Update(Texture image, Rect bounds, Rect texCoords, bool alphaBlend)
		{
			this.image = image;
			this.bounds = bounds;
			this.texCoords = texCoords;
			this.alphaBlend = alphaBlend;
			this.useTexCoords = true;
		}

		/// <summary>
		/// The material overloads leave the scale mode, alpha blend and aspect at their earlier
		/// values. The texture coordinate overloads leave the material unchanged, so a material
		/// from an earlier Update stays in use.
		/// </summary>
		public void Update(Texture image, Rect bounds, Material material)
		{
			this.image = image;
			this.bounds = bounds;
			this.material = material;
			this.useTexCoords = false;
		}
		public void Update(Texture image, Rect bounds, Rect texCoords, Material material)
		{
			this.image = image;
			this.bounds = bounds;
			this.texCoords = texCoords;
			this.material = material;
			this.useTexCoords = true;
		}
		#endregion
		
		
		#region Public Functions
		
		public override int Length
		{
			get { return 1; }
		}
		
		public override void Show()
		{
			this.Draw();
		}
		public override void Show(int length)
		{
			this.Draw();
		}
		/// <summary>
		/// Offsets the bounds only for this draw and restores them, so repeated calls don't add up.
		/// </summary>
		public override void ShowAt(Vector2 position)
		{
			this.bounds.x += position.x;
			this.bounds.y += position.y;
			
			this.Draw();
			
			this.bounds.x -= position.x;
			this.bounds.y -= position.y;
		}
		
		private void Draw()
		{
			if (this.useTexCoords == true)
			{
				if (this.material != null)
				{
					// Graphics.DrawTexture is only called during repaint, because other GUI events
					// don't draw. The GUI.Draw calls handle the event type themselves.
					if (Event.current.type == EventType.Repaint)
					{
						// The zero values are the border sizes, so the texture is stretched with
						// no border.
						Graphics.DrawTexture(this.bounds, this.image, this.texCoords,
												0, 0, 0, 0, this.material);
					}
				}
				else
				{
					GUI.DrawTextureWithTexCoords(this.bounds, this.image, this.texCoords, this.alphaBlend);
				}
			}
			else
			{
				if (this.material != null)
				{
					if (Event.current.type == EventType.Repaint)
					{
						Graphics.DrawTexture(this.bounds, this.image, this.material);
					}
				}
				else
				{
					// The scale mode, alpha blend and aspect only apply on this path. The material
					// paths ignore them.
					GUI.DrawTexture(this.bounds, this.image, this.scaleMode, this.alphaBlend, this.imageAspect);
				}
			}
		}

		/// <summary>
		/// Keeps the immediate-mode bounds and any created UI object in step when offsets are
		/// applied or removed.
		/// </summary>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;
			if (this.rectTransform != null)
			{
				this.rectTransform.anchoredPosition += new Vector2(add, 0);
			}
		}

		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			if (this.rectTransform != null)
			{
				this.rectTransform.anchoredPosition += new Vector2(0, add);
			}
		}

		public override void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			// The shared material gets this image as its main texture. Other labels that use the
			// same material will show the last image set.
			if (this.material != null)
			{
				this.material.mainTexture = this.image;
			}

			RawImage obj = null;

			if (this.useTexCoords == true)
			{
				obj = UIHelper.CreateImage(this.image, this.material, this.texCoords, this.bounds, parent);
			}
			else
			{
				obj = UIHelper.CreateImage(this.image, this.material, this.bounds, parent);
			}
			

			if (obj != null)
			{
				this.rectTransform = obj.rectTransform;
				if (this.rectTransform != null)
				{
					// Adds or removes the component to match the flag, so a pooled object doesn't
					// keep an earlier state.
					NoFlashComponent nf = this.rectTransform.gameObject.GetComponent<NoFlashComponent>();
					if (addNoFlash == true)
					{
						if (nf == null)
						{
							this.rectTransform.gameObject.AddComponent<NoFlashComponent>();
						}
					}
					else if (nf != null)
					{
						GameObject.Destroy(nf);
					}

					if (box != null && box.uiComponent != null)
					{
						// Chooses which registration method of the box UI component is used for
						// the object.
						if (poolUnregister == true)
						{
							box.uiComponent.AddImageLabelUnregister(obj);
						}
						else
						{
							box.uiComponent.AddImageLabel(obj);
						}
					}
				}
			}
		}

		public RawImage CreateObject(GameObject parent)
		{
			RawImage obj = null;

			if (this.useTexCoords == true)
			{
				obj = UIHelper.CreateImage(this.image, this.material, this.texCoords, this.bounds, parent);
			}
			else
			{
				obj = UIHelper.CreateImage(this.image, this.material, this.bounds, parent);
			}
			
			return obj;
		}
		public RawImage CreateObjectForce(GameObject parent)
		{
			RawImage obj = null;

			if (this.useTexCoords == true)
			{
				obj = UIHelper.CreateImageForce(this.image, this.material, this.texCoords, this.bounds, parent);
			}
			else
			{
				obj = UIHelper.CreateImageForce(this.image, this.material, this.bounds, parent);
			}
			
			return obj;
		}
		
		/// <summary>
		/// For an image, typing is only shown or hidden as a whole, and the length is ignored. The
		/// enabled flag is only written when it changes.
		/// </summary>
		public override void NewUITyping(int length, bool show)
		{
			if (this.rectTransform != null)
			{
				RawImage img = this.rectTransform.GetComponent<RawImage>();
				if (img != null)
				{
					if (show == true)
					{
						if (img.enabled == false)
						{
							img.enabled = true;
						}
					}
					else
					{
						if (img.enabled == true)
						{
							img.enabled = false;
						}
					}
				}
			}
		}
		#endregion
	}
}
