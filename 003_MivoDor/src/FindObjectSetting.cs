using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Finds game objects in the scene by name or tag, optionally only in the children of an origin object.
	/// </summary>
	public class FindObjectSetting : BaseData
	{
		/// <summary>
		/// How the game objects are found.
		/// </summary>
		[ORKEditorHelp("Find By", "Select how the game objects are found:\n" +
			"- Name: The game object with the name.\n" +
			"- Tag: All game objects with the tag.", "")]
		public FindObjectType type = FindObjectType.Name;

		/// <summary>
		/// The name or tag.
		/// </summary>
		[ORKEditorHelp("Name/Tag", "The name or tag of the game objects.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		/// <summary>
		/// Only the children of the origin object are searched.
		/// </summary>
		[ORKEditorHelp("In Children", "Only the children of the origin object (e.g. the event object) are searched.", "")]
		public bool inChildren = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public FindObjectSetting()
		{
		}

		/// <summary>
		/// Finds the game objects.
		/// </summary>
		/// <returns>The found game objects.</returns>
		/// <param name="origin">The origin object whose children are searched (can be null).</param>
		public List<GameObject> Find(GameObject origin)
		{
			List<GameObject> list = new List<GameObject>();
			if(this.inChildren && origin != null)
			{
				Transform[] children = origin.GetComponentsInChildren<Transform>();
				for(int i = 0; i < children.Length; i++)
				{
					if((FindObjectType.Name == this.type && children[i].name == this.name) ||
						(FindObjectType.Tag == this.type && children[i].gameObject.CompareTag(this.name)))
					{
						list.Add(children[i].gameObject);
					}
				}
			}
			else if(FindObjectType.Name == this.type)
			{
				GameObject found = GameObject.Find(this.name);
				if(found != null)
				{
					list.Add(found);
				}
			}
			else
			{
				list.AddRange(GameObject.FindGameObjectsWithTag(this.name));
			}
			return list;
		}
	}
}
