/*
 * Zooms the main camera with a two-finger pinch: it enables pinch detection when two fingers
 * touch, then steps the field of view by 1.5 per pinch event within bounds around
 * GameGUI.originalFOV.
 */
using UnityEngine;

public class Pinch : MonoBehaviour {

	public Transform cameraPivot;

	void OnEnable(){
		EasyTouch.On_TouchStart2Fingers += On_TouchStart2Fingers;
		EasyTouch.On_PinchIn += On_PinchIn;
		EasyTouch.On_PinchOut += On_PinchOut;
		EasyTouch.On_PinchEnd += On_PinchEnd;
		EasyTouch.On_Cancel2Fingers += On_Cancel2Fingers;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}

	void OnDestroy(){
		UnsubscribeEvent();
	}

	/// <summary>
	/// Removing an absent handler does nothing, so running this on both disable and destroy is
	/// harmless.
	/// </summary>
	void UnsubscribeEvent(){
		EasyTouch.On_TouchStart2Fingers -= On_TouchStart2Fingers;
		EasyTouch.On_PinchIn -= On_PinchIn;
		EasyTouch.On_PinchOut -= On_PinchOut;
		EasyTouch.On_PinchEnd -= On_PinchEnd;
		EasyTouch.On_Cancel2Fingers -= On_Cancel2Fingers;
	}

	void On_TouchStart2Fingers(Gesture gesture){
		// disable twist, enable pinch
		EasyTouch.SetEnableTwist (false);
		EasyTouch.SetEnablePinch (true);

	}

	void On_PinchIn(Gesture gesture){
		// The limit is checked before each step, so with originalFOV 60 the view can pass 110 by
		// up to 1.5.
		if(Camera.main.fieldOfView < GameGUI.originalFOV + 50)
			Camera.main.fieldOfView += 1.5f;
	}

	void On_PinchOut(Gesture gesture){
		if(Camera.main.fieldOfView > GameGUI.originalFOV - 35)
			Camera.main.fieldOfView -= 1.5f;
	}

	void On_PinchEnd(Gesture gesture){
	}

	void On_Cancel2Fingers(Gesture gesture){

	}
	

}
