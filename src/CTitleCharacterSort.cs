/*
 * Start moves the renderer of the UISprite on m_SpineObj into the Loading sorting layer at order
 * 0; Update does nothing.
 */
using UnityEngine;
public class CTitleCharacterSort : MonoBehaviour
{
	public GameObject m_SpineObj;

	private void Start()
	{
		this.m_SpineObj.GetComponent<UISprite>().GetComponent<Renderer>().sortingLayerName = "Loading";
		this.m_SpineObj.GetComponent<UISprite>().GetComponent<Renderer>().sortingOrder = 0;
	}

	private void Update()
	{
	}
}
