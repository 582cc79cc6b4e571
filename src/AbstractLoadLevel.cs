/*
 * Click handler base class that loads the scene named LoadLevel when it is non-empty; subclasses
 * may override the click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class AbstractLoadLevel : MonoBehaviour, IPointerClickHandler {

	public string LoadLevel;
	
	public virtual void OnPointerClick (PointerEventData eventData)
	{
		if (!StringUtils.isEmpty (LoadLevel)) {
			Application.LoadLevel (LoadLevel);
		}
	}
}
