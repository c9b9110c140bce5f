using System;

namespace MivoDor.Animations
{
	/// <summary>
	/// Custom animation.
	/// </summary>
	public class CustomAnimation : BaseData
	{
		/// <summary>
		/// The animation type ID.
		/// </summary>
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		[ORKEditorHelp("Animation Type", 
			"Select the animation type of this animation.", "")]
		public int typeID = 0;

		/// <summary>
		/// The function that will be called if the animation will be played.
		/// </summary>
		[ORKEditorInfo("Play Function",
			"Define the function that will be called when the animation is played.",
			endFoldout=true)]
		public Reflection.CallMethod playMethod = new Reflection.CallMethod();

		/// <summary>
		/// The function that will be called if the animation will be stopped.
		/// </summary>
		[ORKEditorInfo("Stop Function",
			"Define the function that will be called when the animation is stopped.",
			endFoldout=true)]
		public Reflection.CallMethod stopMethod = new Reflection.CallMethod();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Animations.CustomAnimation"/> class.
		/// </summary>
		public CustomAnimation()
		{
		}

		/// <summary>
		/// play the customAnimation with the specified component.
		/// </summary>
		/// <param name="behaviour">Component.</param>
		public void Play(UnityEngine.Component behaviour)
		{
			// Only forwards the component to the configured play method. Both method fields are
			// created with the instance, so they are not null unless they are reassigned.
			this.playMethod.Call(behaviour);
		}
		
		/// <summary>
		/// stop the customAnimation with the specified component.
		/// </summary>
		/// <param name="behaviour">Component.</param>
		public void Stop(UnityEngine.Component behaviour)
		{
			// Uses its own stop method, separate from the play method, so stopping can call a
			// different function.
			this.stopMethod.Call(behaviour);
		}
	}
}
