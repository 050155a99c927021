using UnityEngine;

public class SnapView : MonoBehaviour {

	public GUISkin guiskin;
	public Texture textureWhiteBack;
	public Texture textureLogo;
	public Texture texturePause;
	
	/// <summary>
	/// A static flag shared by all instances; nothing here sets it.
	/// </summary>
	public static bool isSnapView =false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
			
}
