using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Transform extentions and helper.
	/// </summary>
	public static class TransformHelper
	{
		/// <summary>
		/// Transforms position from non scaled local space to world space.
		/// </summary>
		public static Vector3 TransformPointUnscaled(
			this Transform transform, Vector3 position)
		{
			// Builds the matrix with unit scale so a parent scale of 2 does not double the offset.
			// For example, offset (0,0,1) on a parent at (5,0,0) with no rotation gives (5,0,1)
			// whatever its scale.
			return Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one)
				.MultiplyPoint3x4(position);
		} // TransformPointUnscaled()
		
		/// <summary>
		/// Transforms position from non scaled world space to local space.
		/// </summary>
		public static Vector3 InverseTransformPointUnscaled(
			this Transform transform, Vector3 position)
		{
			var worldToLocalMatrix = Matrix4x4.TRS(transform.position, transform.rotation, 
				Vector3.one);
			// Inverting the unscaled TRS gives the reverse of TransformPointUnscaled, so a point
			// survives a round trip through both methods.
			worldToLocalMatrix = worldToLocalMatrix.inverse;
			return worldToLocalMatrix.MultiplyPoint3x4(position);
		} // InverseTransformPointUnscaled()



		/// <summary>
		/// Searches for transform name.
		/// </summary>
		public static Transform GetChild(string name, Transform t)
		{
			// An empty name or a failed Find returns the passed transform itself, so callers
			// always get t back when no child matches and never get null for a non-null t.
			if(t != null && name != "")
			{
				Transform obj = t.Find(name);
				if(obj != null) return obj;
			} return t;
		} // GetChild()
		
		/// <summary>
		/// Searches for GameObject name.
		/// </summary>
		public static GameObject GetChildObject(string name, GameObject obj)
		{
			// Like GetChild, this falls back to the given object when the name is empty or not
			// found.
			if(obj != null && name != "")
			{
				Transform t = obj.transform.Find(name);
				if(t != null) return t.gameObject;
			} return obj;
		} // GetChildObject()
		
		
		
		/// <summary>
		/// Mounts the child to the parent.
		/// </summary>
		public static void Mount(Transform parent, Transform child, LocalSpace localSpace, 
			Vector3 positionOffset, bool useRotation, Vector3 rotationOffset, 
			bool setScale, bool scaleAfterMount, Vector3 scale)
		{
			// The world position and rotation are set before parenting. SetParent keeps world pose
			// by default, so the offsets stay as computed here.
			if(useRotation)
			{
				child.SetPositionAndRotation(
					localSpace.GetOffsetPosition(parent, positionOffset), 
					Quaternion.Euler(parent.eulerAngles + rotationOffset));
			}
			else
			{
				child.position = localSpace.GetOffsetPosition(parent, positionOffset);
			}
			// Scale set before parenting is a local value that SetParent then adjusts to keep the
			// world size. Scale set after parenting becomes the final local scale under the
			// parent.
			if(setScale && !scaleAfterMount)
			{
				child.localScale = scale;
			}
			
			// The child is always reparented, even when the scale is not set.
			child.SetParent(parent);
			
			if(setScale && scaleAfterMount)
			{
				child.localScale = scale;
			}
		} // Mount()
			
		/// <summary>
		/// Gets the mount position and mount rotation.
		/// </summary>
		public static void GetMount(Transform parent, LocalSpace localSpace, 
			Vector3 positionOffset, bool useRotation, Vector3 rotationOffset,
			ref Vector3 pos, ref Vector3 rot)
		{
			// rot is only written when useRotation is true. Otherwise the caller's value passes
			// through unchanged.
			pos = localSpace.GetOffsetPosition(parent, positionOffset);
			if(useRotation)
			{
				rot = parent.eulerAngles + rotationOffset;
			}
		} // GetMount()
		
		/// <summary>
		/// Places the transform to the parent transform.
		/// </summary>
		public static void Place(Transform parent, Transform child, LocalSpace localSpace, 
			Vector3 positionOffset, bool useRotation, Vector3 rotationOffset,
			bool setScale, Vector3 scale)
		{
			if(useRotation)
			{
				child.SetPositionAndRotation(
					localSpace.GetOffsetPosition(parent, positionOffset), 
					Quaternion.Euler(parent.eulerAngles + rotationOffset));
			}
			else
			{
				child.position = localSpace.GetOffsetPosition(parent, positionOffset);
			}
			// Unlike Mount, this never reparents, so localScale is relative to the child's current
			// parent.
			if(setScale)
			{
				child.localScale = scale;
			}
		} // Place()
		
		/// <summary>
		/// Gets the place position and place rotation.
		/// </summary>
		public static void GetPlace(Transform parent, LocalSpace localSpace,
			Vector3 positionOffset, bool useRotation, Vector3 rotationOffset,
			ref Vector3 pos, ref Vector3 rot)
		{
			// This matches GetMount; rot is left untouched when useRotation is false.
			pos = localSpace.GetOffsetPosition(parent, positionOffset);
			if(useRotation)
			{
				rot = parent.eulerAngles + rotationOffset;
			}
		} // GetPlace()
		
		
		
		/// <summary>
		/// Gets the center position of all game objects in list.
		/// </summary>
		public static Vector3 GetCenterPosition(List<GameObject> list)
		{
			Vector3 center = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				// Null entries are skipped and not counted. For example, positions (0,0,0), null
				// and (2,0,0) average to (1,0,0).
				if(list[i] != null)
				{
					center += list[i].transform.position;
					c++;
				}
			}
			
			// An empty or all-null list returns Vector3.zero rather than dividing by zero.
			if(c > 0)
			{
				center /= c;
			}
			return center;
		} // GetCenterPosition()
		
		/// <summary>
		/// Gets the center position of all game objects in list.
		/// </summary>
		public static Vector3 GetCenterPositionLocal(List<GameObject> list)
		{
			Vector3 center = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					center += list[i].transform.localPosition;
					c++;
				}
			}
			
			if(c > 0)
			{
				center /= c;
			}
			return center;
		} // GetCenterPositionLocal()



		/// <summary>
		/// Gets the center position of all transforms in list.
		/// </summary>
		public static Vector3 GetCenterPosition(List<Transform> list)
		{
			Vector3 center = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					center += list[i].position;
					c++;
				}
			}
			
			if(c > 0)
			{
				center /= c;
			}
			return center;
		} // GetCenterPosition()
		
		/// <summary>
		/// Gets the center position of all combatants in list.
		/// </summary>
		public static Vector3 GetCenterPosition(List<Combatant> list)
		{
			Vector3 center = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				// Combatants without a GameObject are ignored just like null entries.
				if(list[i] != null && list[i].GameObject)
				{
					center += list[i].GameObject.transform.position;
					c++;
				}
			}
			
			if(c > 0)
			{
				center /= c;
			}
			return center;
		} // GetCenterPosition()
		/// <summary>
		/// Gets the average euler angles of all game objects in list.
		/// </summary>
		public static Vector3 GetAverageEulerAngles(List<GameObject> list)
		{
			// The Euler angles are averaged component by component, so 350 and 10 give 180, not 0.
			Vector3 r = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					r += list[i].transform.eulerAngles;
					c++;
				}
			}
			
			if(c > 0)
			{
				r /= c;
			}
			return r;
		} // GetAverageEulerAngles()
		
		/// <summary>
		/// Gets the average euler angles of all game objects in list.
		/// </summary>
		public static Vector3 GetAverageEulerAnglesLocal(List<GameObject> list)
		{
			Vector3 r = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					r += list[i].transform.localEulerAngles;
					c++;
				}
			}
			
			if(c > 0)
			{
				r /= c;
			}
			return r;
		} // GetAverageEulerAnglesLocal()
		
		/// <summary>
		/// Gets the average scale of all game objects in list.
		/// </summary>
		public static Vector3 GetAverageScale(List<GameObject> list)
		{
			// This uses localScale, so parent scaling is not included.
			Vector3 r = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					r += list[i].transform.localScale;
					c++;
				}
			}
			
			if(c > 0)
			{
				r /= c;
			}
			return r;
		} // GetAverageScale()
		
		
		/// <summary>
		/// Calculates the average position and rotation and sets it to the transform.
		/// </summary>
		public static void SetCenterPosRot(Transform transform, List<GameObject> list)
		{
			Vector3 pos = Vector3.zero;
			Vector3 rot = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					pos += list[i].transform.position;
					rot += list[i].transform.eulerAngles;
					c++;
				}
			}
			
			// With no valid objects the transform is moved to the origin with identity rotation.
			if(c > 0)
			{
				pos /= c;
				rot /= c;
			}
			transform.SetPositionAndRotation(pos, Quaternion.Euler(rot));
		} // SetCenterPosRot()
		
		/// <summary>
		/// Calculates the average position and rotation.
		/// </summary>
		public static void GetCenterPosRot(List<GameObject> list, 
			ref Vector3 position, ref Vector3 rotation)
		{
			// Both outputs are reset first, so an empty list yields zeros and never the caller's
			// old values.
			position = Vector3.zero;
			rotation = Vector3.zero;
			int c = 0;
			
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					position += list[i].transform.position;
					rotation += list[i].transform.eulerAngles;
					c++;
				}
			}
			
			if(c > 0)
			{
				position /= c;
				rotation /= c;
			}
		} // GetCenterPosRot()

		
		
		/// <summary>
		/// Gets the first valid GameObject in the list.
		/// </summary>
		public static GameObject GetFirstObject(List<GameObject> list)
		{
			for(int i = 0; i < list.Count; ++i)
			{
				if(list[i] != null)
				{
					return list[i];
				}
			}
			return null;
		} // GetFirstObject()
		
		/// <summary>
		/// Gets the nearest object from list to origin.
		/// </summary>
		public static GameObject GetNearestObject(GameObject origin, List<GameObject> list)
		{
			GameObject obj = null;
			if(origin != null)
			{
				// The search starts at infinity so the first valid entry always wins. The result stays
				// null when origin is null or the list is empty.
				float minD = float.PositiveInfinity;
				for(int i = 0; i < list.Count; ++i)
				{
					// Null entries are skipped, like in the other list helpers.
					if(list[i] == null)
					{
						continue;
					}
					float distance = Vector3.Distance(origin.transform.position, 
						list[i].transform.position);
					if(distance < minD)
					{
						minD = distance;
						obj = list[i];
					}
				}
			}
			return obj;
		} // GetNearestObject()
	} // TransformHelper
} // namespace MivoDor
