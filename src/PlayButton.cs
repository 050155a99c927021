/*
 * Pulses the object's scale and starts the game when Return, the detected pad's confirm button or
 * a mouse click is released over it. Start sets up a repeating ScaleMe tick and turns on mouse
 * input after 2.7 seconds. On console it also picks the controller type and pad index through
 * GetJoystick and remaps the key codes. Update and the mouse handlers switch to material 2 while
 * the button is held and back to material 0 on release. StartGame plays one of three start sounds
 * and loads "WorldsScene".
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {
    
    private enum JController {None, Xbox, PlayStation, Another};

    /// <summary>
    /// Controller and JIndex are filled by GetJoystick in Start and are only read when
    /// GamePlay.isConsole is true.
    /// </summary>
    private JController Controller;
    private bool wasClicked;
    private bool growing = true;
    private float scaleFactor = 0.005f;
    private int scaleCounter;
    
    /// <summary>
    /// Needs at least three entries: index 0 is the resting look and index 2 the pressed look.
    /// </summary>
    public Material[] materials = new Material[3]; 
    private bool once = true;
    /// <summary>
    /// Stays false for the first 2.7 seconds, so clicks are ignored until then; keyboard and pad
    /// input do not check it.
    /// </summary>
    private bool enableMouse = false;

    private KeyCode xboxJButtonA = KeyCode.Joystick1Button0;
    private KeyCode psJButtonX = KeyCode.Joystick1Button1;
    private int JIndex;

    // Use this for initialization
    void Start(){
        InvokeRepeating("ScaleMe",0.035f,0.035f);
        Invoke("enableMouseOptions",2.7f);
        if(GamePlay.isConsole){
                Controller = GetJoystick();
                // JIndex is zero-based: 1 to 3 select the same button on pads 2 to 4. Indices
                // above 3 keep the joystick 1 codes.
                if(JIndex == 1) {
                    xboxJButtonA = KeyCode.Joystick2Button0;
                    psJButtonX = KeyCode.Joystick2Button1;
                }    

                if(JIndex == 2){
                    xboxJButtonA = KeyCode.Joystick3Button0;
                    psJButtonX = KeyCode.Joystick3Button1;
                }  

                if(JIndex == 3){
                    xboxJButtonA = KeyCode.Joystick4Button0;
                    psJButtonX = KeyCode.Joystick4Button1;
                }
            }   

            // The connected joysticks are logged on every platform, not just on console.
            string[] names = Input.GetJoystickNames(); 
            Debug.Log("Connected Joysticks:");
            for (int i = 0; i < names.Length; i++)
            {
                Debug.Log(("Joystick" + (i + 1) + " = " + names[i]));
            }
    }
    
    // Update is called once per frame
    void Update () {

        // Pads are read only when Controller is Xbox or PlayStation, so None ignores pad buttons
        // entirely.
        if(GamePlay.isConsole){
            if(Controller == JController.Xbox) {
                if(Input.GetKeyDown(xboxJButtonA)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                    
                } else if(Input.GetKeyUp(xboxJButtonA)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    StartGame();
                }
            } else if(Controller == JController.PlayStation) {
                if(Input.GetKeyDown(psJButtonX)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
                    
                } else if(Input.GetKeyUp(psJButtonX)) {
                    gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
                    StartGame();
                }
            } 
        }

        // Return works on every platform and ignores enableMouse, so it can start the game right
        // away.
        if( Input.GetKeyDown(KeyCode.Return)) {
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
        }
        if( Input.GetKeyUp(KeyCode.Return)) {
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
            StartGame();
        }
    }
    
     /// <summary>
     /// Uses the first non-empty name. "XBOX 360" or "Xbox One" text gives Xbox, the exact name
     /// "Wireless Controller" gives PlayStation, and any other name falls back to Xbox. An empty
     /// list, or one with only empty names, gives None and leaves JIndex at 0.
     /// </summary>
     private JController GetJoystick() {
          string[] names = Input.GetJoystickNames();
          if (names.Length > 0) {
               for (int i = 0; i < names.Length; ++i) {
                   if (names[i] != string.Empty) {

                       JIndex = i;
                       
                       if (names[i].IndexOf ("XBOX 360") > 0 || names[i].IndexOf ("Xbox One") > 0){
                           return JController.Xbox;
                       } else if (names[i] == "Wireless Controller") {
                            return JController.PlayStation;
                       } else {
                            Debug.Log ("Another weird Controller! - (Use Xbox Mapping)");
                            return JController.Xbox;
                       }
                   }
                   
               }
          }
          return JController.None;
     }

    /// <summary>
    /// A release only counts if the press began on this object. OnMouseExit clears wasClicked, so
    /// dragging off and then releasing does not start the game.
    /// </summary>
    void OnMouseDown() {
        if(enableMouse){
            wasClicked = true;
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[2];
            Activate();
        }
	}

    void OnMouseUp() {
        if (enableMouse && wasClicked) {
            wasClicked = false;
            StartGame();
        }
    }

    void OnMouseExit() {
        if(enableMouse){
            wasClicked = false;
            gameObject.transform.gameObject.GetComponent<Renderer>().material = materials[0];
            Deactivate();
        }
    }
    
    void Activate() {
    }

    void Deactivate() {
    }

    void StartGame() {

        // The integer Random.Range excludes its upper bound, so n is 0, 1 or 2, one case for each
        // start sound.
        int n = Random.Range(0,3);
        switch(n){
                case 0: SoundEffect.Play(Sound.start1);break;
                case 1: SoundEffect.Play(Sound.start2);break;
                case 2: SoundEffect.Play(Sound.start3);break;
        }

        TransitionManager.Instance.LoadScene("WorldsScene", true);
    }
    
    
     /// <summary>
     /// Each tick moves every axis by 0.005, ten ticks up and then ten down. The scale therefore
     /// swings between its start value and start + 0.05 over 20 ticks, about 0.7 seconds at 0.035
     /// seconds per tick.
     /// </summary>
     private void ScaleMe() {

        if(growing){
            gameObject.transform.localScale += new Vector3(scaleFactor ,scaleFactor ,scaleFactor);
            scaleCounter++;
            if(scaleCounter == 10){
                growing = false;
            }
        } else {

            gameObject.transform.localScale -= new Vector3(scaleFactor ,scaleFactor ,scaleFactor);
            scaleCounter--;
            if(scaleCounter == 0){
                growing = true;
            }

        }  

    }

    private void enableMouseOptions(){
        enableMouse = true;
    }
    
}
