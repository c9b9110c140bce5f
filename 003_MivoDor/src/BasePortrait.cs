using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The base of portraits: the image and how it's drawn and placed.
	/// </summary>
	public abstract class BasePortrait : BaseData, IPortrait
	{
		[ORKEditorHelp("Use Alpha Mask", "The portrait is drawn with an alpha mask material.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useAlphaMask = false;

		[ORKEditorHelp("Alpha Mask Material", "The material the portrait is drawn with.", "")]
		[ORKEditorLayout("useAlphaMask", true, endCheckGroup = true)]
		public AssetSource<Material> material = new AssetSource<Material>();

		[ORKEditorHelp("Own Portrait Position", "The portrait uses its own position.", "")]
		public bool ownPortraitPosition = false;

		[ORKEditorLayout("ownPortraitPosition", true, endCheckGroup = true, autoInit = true)]
		public PortraitPosition portraitPosition;

		/// <summary>
		/// Gets the image of the portrait.
		/// </summary>
		public abstract Texture Image
		{
			get;
		}

		/// <summary>
		/// Gets whether the portrait is drawn with an alpha mask material.
		/// </summary>
		public bool UseAlphaMask
		{
			get
			{
				return this.useAlphaMask;
			}
		}

		/// <summary>
		/// Gets whether the portrait uses its own position.
		/// </summary>
		public bool OwnPortraitPosition
		{
			get
			{
				return this.ownPortraitPosition;
			}
		}

		/// <summary>
		/// Gets the own position of the portrait.
		/// </summary>
		public PortraitPosition PortraitPosition
		{
			get
			{
				return this.portraitPosition;
			}
		}

		/// <summary>
		/// Gets the material the portrait is drawn with.
		/// </summary>
		/// <returns>The material.</returns>
		public Material GetMaterial()
		{
			return this.material;
		}

		/// <summary>
		/// Initializes the portrait before it is shown; an image needs nothing.
		/// </summary>
		public virtual void Init()
		{
		}

		/// <summary>
		/// Clears the portrait after it is hidden; an image needs nothing.
		/// </summary>
		public virtual void Clear()
		{
		}
	}
}
