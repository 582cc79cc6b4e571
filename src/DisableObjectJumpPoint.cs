/*
 * A jump point that, after the base click handling, also deactivates a chosen object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DisableObjectJumpPoint : JumpPoint {
	public GameObject objecToDisable;
	public override void OnPointerClick (PointerEventData eventData)
		{
			base.OnPointerClick(eventData);
			objecToDisable.SetActive(false);
		}
	}
