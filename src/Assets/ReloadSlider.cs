/*
 * Shows reload progress on a UI Slider. It registers in Singleton during Awake, then caches its
 * Slider and hides itself in Start, and PlayerController reactivates it and feeds it values from 0
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReloadSlider : MonoBehaviour
{
	private Slider SliderUI = null;

	//------------------------------------------------------------
	void Awake()
	{
		Singleton.ReloadSlider = this;
	}
	//------------------------------------------------------------	
	void Start()
	{
		SliderUI = GetComponent<Slider>();
		gameObject.SetActive(false);
	}
	//------------------------------------------------------------
	void Update()
	{
	}
	//------------------------------------------------------------
	public void setSliderProgress(float progress)
	{
		SliderUI.value = progress;
	}
}
