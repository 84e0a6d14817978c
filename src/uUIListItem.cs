using UnityEngine;
using UnityEngine.UI;

public class uUIListItem : MonoBehaviour 
{
	public GameObject thePopupController;
	
	void Start () 
	{
	}
	
	void Update () 
	{	
	}
	
	// Responds to the event when item is selected
	// Set the button's OnClick event to call this function
	// Pass name of button for the name value
	public void SelectThisItem()
	{
		// Passes this object's name to SetSelection. SendMessage logs an error if nothing on the
		// controller receives it.
		thePopupController.gameObject.SendMessage("SetSelection",name);	

	}

}
