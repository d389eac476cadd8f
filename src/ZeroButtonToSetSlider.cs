/*
 * Shows a zero state for a slider: clicking gobjToZero gives it matToZero and sets the sibling
 * slider to 0. Once the slider rises above 0 again, Update restores the material the object
 * started with.
 */
using UnityEngine;

public class ZeroButtonToSetSlider : MonoBehaviour {
	[SerializeField]
	private GameObject gobjToZero;
	[SerializeField]
	private Material matToZero;
	private Material matToOne;

	private ClickablePlaneScript btnToZero;
	private SliderGroupScript slider;
	private bool isToZero;

	// Use this for initialization
	void Start () {
		// The starting material is kept so it can be restored later.
		matToOne = gobjToZero.renderer.material;
		btnToZero = gobjToZero.GetComponent<ClickablePlaneScript>();
		btnToZero.ClickedDown += ActionBtnToZero;
		slider = GetComponent<SliderGroupScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (isToZero && slider.Value > 0) {
			gobjToZero.renderer.material = matToOne;
			isToZero = false;
		}
	}

	private void ActionBtnToZero()
	{
		gobjToZero.renderer.material = matToZero;
		slider.Value = 0;
		slider.ActionMajSliders (0);
		isToZero = true;
	}
}
