/*
 * Turns touches and button presses into static events for moving, tapping, double tapping,
 * releasing and targeting enemies. Mode 1 reads touch input in Update; mode 2 is driven by the
 * public arrow and button methods. Input is read only while readPlayerInput is set, and the mode
 * is taken from BBBSingleton.controlType when SceneManager raises onInitialized. A shared click
 * counter and timer turn two taps within 0.4 seconds into a double tap.
 */
using UnityEngine;
public class InputManager : MonoBehaviour {
    public delegate void horizontalMovement(float direction);
	public static event horizontalMovement onMoveHorizontal;

    public delegate void liftingFinger (Vector2 position);
    public static event liftingFinger onFingerLifted;

    public delegate void clickingPlayer (Vector2 position);
    public static event clickingPlayer onPlayerClicked;

    public delegate void clickingDouble (Vector2 position);
    public static event clickingDouble onDoubleClicked;

    public delegate void clickingEnemy (Vector2 position);
    public static event clickingEnemy onEnemyClicked;
    
    private float clickTimer = 0;
    /// <summary>
    /// 1 reads touches and 2 uses the arrow buttons; any other value reads nothing in Update.
    /// </summary>
    public int inputType = 0;
    public bool readPlayerInput = false;
    private bool isAutoMove = false;
    public float clickMaxSpeed = 1f;
    /// <summary>
    /// Compared with a squared horizontal pixel distance, so 3200 means about 56.6 pixels on either
    /// side of the character.
    /// </summary>
    public float clickRadius = 3200f;
    private Vector2 lastFingerPost;
    bool leftDown = false;
    bool rightDown = false;
    bool shootDown = false;
    /// <summary>
    /// Taps begun since the last reset; cleared after 0.4 s or when a double tap fires.
    /// </summary>
    int clickCount;
    
    private void OnEnable () {
        SceneManager.onInitialized += init;
    }
    
    private void OnDisable () {
        SceneManager.onInitialized -= init;
    }
    
    private void Start () {
       
    }

    private void init () {
        GameManager.ZinputMan = this;
        changeInputType();
    }
    
    public void disableInput (float timer) {
        readPlayerInput = false;
        // Input comes back by itself after timer seconds, through Invoke.
        Invoke("enableInput",timer);
    }
    
    public void enableInput () {
        readPlayerInput = true;
    }
    
    public void changeInputType(){
        inputType = BBBSingleton.controlType;
    }

	private void Update () {
        if (readPlayerInput && inputType == 1) {
            if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
                clickCount += 1;
                // The first tap fires onPlayerClicked; a second tap before the timer runs out
                // fires onDoubleClicked and resets the counter.
                if (onPlayerClicked != null && clickCount <= 1) {
                    onPlayerClicked(Input.GetTouch (0).position);
                }
                else if (onDoubleClicked != null && clickCount >= 2) {
                    onDoubleClicked(Input.GetTouch (0).position);
                    clickCount = 0;
                    clickTimer = 0;
                }
                
            } else if (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Stationary ||
                       Input.GetTouch (0).phase == TouchPhase.Moved)) {
                if (inputType == 1) {
                    // Holding, dragging and lifting all store the finger position and switch on
                    // auto move. checkClickDistance then follows that position every frame until
                    // the character is close enough.
                    isAutoMove = true;
                    lastFingerPost = Input.GetTouch (0).position;
                } 
            } else if (Input.touchCount == 1 && Input.GetTouch (0).phase == TouchPhase.Ended) {
                if (onFingerLifted != null) {
                    onFingerLifted(Input.GetTouch (0).position);
                }
                if (inputType == 1){
                   isAutoMove = true;
                   lastFingerPost = Input.GetTouch (0).position;
                } 
            }
            if (isAutoMove) {
                checkClickDistance(lastFingerPost);
            }
        } else if (readPlayerInput && inputType == 2) {
            if (leftDown || rightDown) {
                // While an arrow is held the timer keeps running, so the shared reset below also
                // fires during long holds.
                clickTimer += Time.deltaTime;
            } else if (!leftDown && !rightDown) {
                clickTimer = 0;
                // With no arrow held, a zero move is sent every frame to stop the character.
                onMoveHorizontal(0f);
            }
        }
        
        if (clickCount > 0) {
            clickTimer += Time.deltaTime;
        }
        
        // Example: a tap at 0 s starts the timer; with no second tap by 0.4 s the count returns to
        // 0, and the next tap counts as a first tap again.
        if (clickTimer > 0.4f) {
            clickCount = 0;
            clickTimer = 0;
        }
    }
    
    public void leftArrowPressed (bool isDown) {
        if (isDown) {
            leftDown = true;
            // A press sends the direction once; a release only clears the flag, and Update then
            // sends the zero move.
            onMoveHorizontal(-1f);
        }
        else {
            leftDown = false;
        }
    }
    
    public void rightArrowPressed (bool isDown) {
        if (isDown) {
            rightDown = true;
            onMoveHorizontal(1f);
        }
        else {
            rightDown = false;
        }
    }
    
    public void bothButtonDown () {
        // Uses the character's own screen position as the click point.
        onPlayerClicked(Camera.main.WorldToScreenPoint(transform.position));
    }
    
    public void bothButtonUp () {
        leftDown = false;
        rightDown = false;
        if (onFingerLifted != null) {
        onFingerLifted(Camera.main.WorldToScreenPoint(transform.position));
        }
    }
    
    public void specialButtonDown () {
    }
    
    public void specialButtonUp () {
        if (onDoubleClicked != null) {
            onDoubleClicked(Camera.main.WorldToScreenPoint(transform.position));
        }
    }
    
    private void checkClickDistance (Vector2 clickPost) {
        Vector2 characterPosition = Camera.main.WorldToScreenPoint(transform.position);
        // Only the horizontal gap counts toward the radius; the vertical position decides between
        // moving and targeting.
        float distance = (clickPost.x - characterPosition.x);
        if ((distance * distance) <= clickRadius) {
            isAutoMove = false;
            onMoveHorizontal(0f);
        } else if (clickPost.y < Camera.main.pixelHeight / 2) {
            if (onMoveHorizontal != null) {
                if (distance > 0) {
                    onMoveHorizontal(1);
                } else {
                    onMoveHorizontal(-1);   
                }
            }                
        } else {
            if (onEnemyClicked != null) {
                onEnemyClicked(clickPost);
            }
        }
    }
}
