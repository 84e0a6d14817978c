/*
 * Scrolls its UITexture sideways. Awake sets a UV rect two units wide, and Update moves its x by
 * 0.01 per second, so one unit takes 100 seconds.
 */
using UnityEngine;
public class CTitleBG : MonoBehaviour
{
	private UITexture _texNWater;

	private Rect _recUV = default(Rect);

	private void Awake()
	{
		this._texNWater = base.GetComponent<UITexture>();
		this._recUV = new Rect(0f, 0f, 2f, 1f);
	}

	private void Start()
	{
	}

	private void Update()
	{
		this._recUV.x = this._recUV.x + Time.deltaTime * 0.01f;
		this._texNWater.uvRect = this._recUV;
	}
}
