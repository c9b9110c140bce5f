using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A portrait displayed with a dialogue.
	/// </summary>
	public interface IPortrait
	{
		/// <summary>
		/// The image of the portrait.
		/// </summary>
		Texture Image
		{
			get;
		}

		/// <summary>
		/// Whether the image is drawn with an alpha mask material.
		/// </summary>
		bool UseAlphaMask
		{
			get;
		}

		/// <summary>
		/// Whether the portrait uses its own position.
		/// </summary>
		bool OwnPortraitPosition
		{
			get;
		}

		/// <summary>
		/// The own position of the portrait.
		/// </summary>
		PortraitPosition PortraitPosition
		{
			get;
		}

		/// <summary>
		/// Gets the material the image is drawn with.
		/// </summary>
		Material GetMaterial();

		/// <summary>
		/// Initializes the portrait before it is shown.
		/// </summary>
		void Init();

		/// <summary>
		/// Clears the portrait after it is hidden.
		/// </summary>
		void Clear();
	}
}
