/*
 * Produces a position offset made of a fixed base plus a random part drawn separately on each
 * axis. Every read of Position draws new random values, so repeated reads can return different
 * offsets.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A class containing position settings for an emitter.
	/// </summary>
	public class FlyingTextPosition : BaseData
	{
		[ORKEditorHelp("Base Offset", "The base offset used on the game object's position.", "")]
		public Vector3 baseOffset = Vector3.zero;
		
		[ORKEditorHelp("Random Offset From", "The random offset added to the base offset." +
			"\nWill generate a random number for every axis based on the from-to values.", "")]
		public Vector3 randomOffsetFrom = Vector3.zero;
		
		[ORKEditorHelp("Random Offset To", "The random offset added to the base offset." +
			"\nWill generate a random number for every axis based on the from-to values.", "")]
		public Vector3 randomOffsetTo = Vector3.zero;


		public FlyingTextPosition()
		{
		}

		public Vector3 Position
		{
			get
			{
				// Each axis draws between its own from and to values. With from x -1 and to x 1,
				// the x offset lands between those and is added to baseOffset.x.
				return this.baseOffset + new Vector3(UnityWrapper.Range(this.randomOffsetFrom.x, this.randomOffsetTo.x),
					UnityWrapper.Range(this.randomOffsetFrom.y, this.randomOffsetTo.y),
					UnityWrapper.Range(this.randomOffsetFrom.z, this.randomOffsetTo.z));
			}
		}
	}
}
