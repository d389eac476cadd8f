/*
 * Drives a row of toggleable units as one slider whose Value is a unit index. Start hooks every
 * unit so that touching unit i lights units 0..i, unlights the rest and raises ValueModified with
 * i. ActionMajSliders sets the slider from code, for example from ZeroButtonToSetSlider. Units may
 * be null; every access skips them.
 */
using System;
using UnityEngine;

public class SliderGroupScript : MonoBehaviour {

	public ToggleablePlaneScript[] _sliderUnits;

	public int _value;
	public int Value {
		get { return _value; }
		set {
			_value = value;
		}
	}

	public event Action<int> ValueModified;

	/// <summary>
	/// Lights units below newValue and unlights units above it; unit newValue itself is left as it
	/// is. Raises ValueModified with newValue.
	/// </summary>
	public void ActionMajSliders(int newValue) {
		for(int i = 0; i < _sliderUnits.Length; ++i) {
			if(i < newValue && _sliderUnits[i] != null)
				_sliderUnits[i].ManualToggle();
			if(i > newValue && _sliderUnits[i] != null)
				_sliderUnits[i].ManualUntoggle();
		}
		Value = newValue;
		this.ValueModified (this.Value);
	}

	// Use this for initialization
	public void Start () {
		// The empty handler keeps the event non-null once Start has run.
		ValueModified += delegate(int val) {
		};

		if (_sliderUnits != null) {
			for (int i = 0; i < _sliderUnits.Length; ++i) {
				// The for variable is shared across iterations, so each handler captures its own
				// copy of the index.
				int idx = i;
				if(_sliderUnits[i] != null) {
					_sliderUnits[i].Toggled += () =>
					{
						for(int k = 0; k < _sliderUnits.Length; ++k) {
							if(k <= idx && _sliderUnits[k] != null) {
								_sliderUnits[k].ManualToggle();
							}
							// For idx 0, unit 0 is lit and then unlit in the same pass, so
							// touching the first unit leaves all units off with Value 0.
							if(k > idx || (idx == 0 && idx == k)) {
								if(_sliderUnits[k] != null) {
									_sliderUnits[k].ManualUntoggle();
								}
							}
						}
						Value = idx;
						this.ValueModified (Value);
					};
				}
				if(_sliderUnits[i] != null) {
					// The same handler as for Toggled, so a unit reports its index whether it
					// turns on or off.
					_sliderUnits[i].Untoggled += () => 
					{
						for(int k = 0; k < _sliderUnits.Length; ++k) {
							if(k <= idx && _sliderUnits[k] != null) {
								_sliderUnits[k].ManualToggle();
							}
							if(k > idx || (idx == 0 && idx == k)) {
								if(_sliderUnits[k] != null) {
									_sliderUnits[k].ManualUntoggle();
								}
							}
						}
						Value = idx;
						this.ValueModified(Value);
					};
				}
				// Initial display: for Value 2, units 0, 1 and 2 start lit.
				if(i <= Value && _sliderUnits[i] != null)
					_sliderUnits[i].ManualToggle();
			}
		}
	}
	
	public void Refresh() {
		// Does nothing when Value is outside the unit range.
		if (_sliderUnits != null && Value >= 0 && Value < _sliderUnits.Length) {
			_sliderUnits[Value].ManualToggle();
			_sliderUnits[Value].Toggle();
		}
	}
}
