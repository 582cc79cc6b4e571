/*
 * Raises an event passing itself when its object is clicked, and exposes activation and transform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JumpPoint : MonoBehaviour, IPointerClickHandler {


	//创建委托
	public delegate void OnClick(JumpPoint point);
	//创建事件
	public event OnClick OnClickListener;


	public virtual void OnPointerClick(PointerEventData eventData)
	{
		// Invoking a null event would throw, so clicks with no subscriber are ignored.
		if (OnClickListener != null) {
			OnClickListener(this);
		}
	}

	public virtual void SetActive(bool value)
	{
		gameObject.SetActive (value);
	}

	public Transform GetTransform()
	{
		return gameObject.transform;
	}
}
