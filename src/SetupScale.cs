/// <summary>
/// Setup scale.
/// </summary>
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class SetupScale : MonoBehaviour {

	/// <summary>
	/// The aspect ratio type.
	/// </summary>
	public enum AspectRatioExtended
	{
		NAN,
		iPhones,
		iPad,
	};
	public enum ScaleModeExtended{
		NAN,
		ScaleToFit,
		ScaleToFill
		
	};
	public AspectRatioExtended aspectRatioTypeInEditorMode;
	private AspectRatioExtended aspectRatioTypeInCurrentDevice;
	public ScaleModeExtended scalingMode = ScaleModeExtended.ScaleToFit;


	// Use this for initialization
	public void Awake () {

		// Scaling needs the editor ratio set. With scalingMode NAN, the scale is left as it is.
		if (this.aspectRatioTypeInEditorMode == AspectRatioExtended.NAN) {
			Debug.LogError ("Current Aspect Ratio should be set to use scaling!");
		} else {
			if (this.scalingMode == ScaleModeExtended.NAN) {
				
			}
			else {
				this.scaleTheTextureWithScreen();
			}
		}
	}

	public bool isAspectRatioSameWithEditor ()
	{
		return true;
	}

	/// <summary>
	/// Scales the the texture with screen.
	/// </summary>
	public void scaleTheTextureWithScreen ()
	{
		// The screen ratio is width over height. The texture's ratio comes from its current x/y
		// scale.
		float aspectRatioScreen = ((float)Screen.width / Screen.height);
		float textureAspectRatio = transform.localScale.x / transform.localScale.y;
		
		float aspectRatioTypeValue = 0.0f;
		switch (this.aspectRatioTypeInEditorMode) {
		case AspectRatioExtended.iPhones :
			aspectRatioTypeValue = 1.5f;
			break;
		case AspectRatioExtended.iPad :
			aspectRatioTypeValue = 4.0f/3;
			break;
	
		default :
			aspectRatioTypeValue = -1.0f;
			break;
		}

		// Reset on each call, so a screen matching neither known ratio reads as NAN.
		aspectRatioTypeInCurrentDevice = AspectRatioExtended.NAN;

		// Only an exact ratio of 1.5 or 4/3 counts as a known device. Any other screen leaves the
		// scale unchanged.
		if (aspectRatioScreen == 1.5f)
			aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPhones;
		else  if (aspectRatioScreen == 4.0f/3)
			aspectRatioTypeInCurrentDevice = AspectRatioExtended.iPad;

		Debug.Log ("Aspect Ratio Type Current Device : " + aspectRatioTypeInCurrentDevice);

		if (aspectRatioTypeInEditorMode != aspectRatioTypeInCurrentDevice) {
			if (this.aspectRatioTypeInEditorMode != AspectRatioExtended.NAN) {
				if (this.aspectRatioTypeInCurrentDevice != AspectRatioExtended.NAN) {
					// Only editor iPhones (1.5) on an iPad screen (1.333) reaches here. With scale
					// (1,1,1), ScaleToFit keeps x and sets y to 1*1.333/(1.5*1) = 0.889.
					// ScaleToFill keeps y and sets x to 1*1.5/1.333 = 1.125.
					if (aspectRatioTypeValue > aspectRatioScreen) {
				
						if(this.scalingMode == ScaleModeExtended.ScaleToFit)
						{
							this.transform.localScale = new Vector3 (transform.localScale.x, 
		                                         transform.localScale.x * aspectRatioScreen / (aspectRatioTypeValue 
		                                                                             * textureAspectRatio), transform.localScale.z);
						}
						else if (this.scalingMode == ScaleModeExtended.ScaleToFill)
						{
							transform.localScale = new Vector3 (
		                                         transform.localScale.y*(aspectRatioTypeValue * textureAspectRatio)/aspectRatioScreen, 
		                                         transform.localScale.y, 
		                                         transform.localScale.z);
						}
	
				
					} else {
			
					}
				} else {
		
				}
			} else {
		
			}
		} else {
		
		}
	}
}
