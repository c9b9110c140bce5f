/*
 * Registers its game object with ORK.GUI as moused-over while the pointer is on it, and removes it
 * on pointer exit, disable or destroy so it never stays registered.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace MivoDor.Behaviours
{
	public class UIMouseOverComponent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public void OnPointerEnter(PointerEventData eventData)
		{
			ORK.GUI.AddMouseOverObject(this.gameObject);
		}
		
		public void OnPointerExit(PointerEventData eventData)
		{
			ORK.GUI.RemoveMouseOverObject(this.gameObject);
		}
		
		private void OnDestroy()
		{
			ORK.GUI.RemoveMouseOverObject(this.gameObject);
		}
		
		private void OnDisable()
		{
			ORK.GUI.RemoveMouseOverObject(this.gameObject);
		}
	}
}
