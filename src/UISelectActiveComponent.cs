/*
 * Shows _objSelect only while its object is selected, in response to the SelectBehavior message
 * that UISelectController sends.
 */
using UnityEngine;

public class UISelectActiveComponent : MonoBehaviour {

	[SerializeField]
	private GameObject	_objSelect;

	private void SelectBehavior(bool isSelected)
	{
		_objSelect.SetActive (isSelected);
	}
}
