/*
 * Turns the camera around its view axis when touches or mouse drags circle the screen centre. It
 * keeps spinning with fading inertia after release, and points 2D gravity along the camera's down,
 * so turning the view turns the world. Input only writes to camRot2, a hidden transform that holds
 * the wanted rotation. camRot trails camRot2, and the gap between them sets the release spin.
 * LateUpdate copies camRot2 onto the camera and eases its position toward the player, or toward
 * canoFim while TAMPA is 1. Game events switch canControl, which gates both input and the player's
 * physics; Start reads ExplodePlump.PLUMP, so that must already be set.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so other scripts can reach this camera from their own Start.
	/// </summary>
	public static Camera CAM = null;
    float rotationSpeed = 3f;
	float sensibilidade = 20f;
    float maxSpeed = 50f;
    float desaceleracao = 3f;
    Transform target;

    Vector2 startPoint;
    Vector2 endPoint;
    float deltaAngle;
    float lastDistance;

	private Vector2 tochPoint;
    float targetZoom;

    /// <summary>
    /// True while a drag is under way; clearing it makes the next drag frame measure zero angle,
    /// and a release while it is true sets the inertia spin.
    /// </summary>
    bool touchBegan;
    bool isIphone;
    float minDistanceFromCenter;
    Transform camRot;
    Transform camRot2;
    bool canControl;
    Vector2 screenCenter;

    int lastTouchCount;

    public bool ShowHelpAtStart;
    float currentGravity;
    public static SetGravityHandler SET_GRAVITY;
    float screenHeight;
    /// <summary>
    /// Picks the LateUpdate follow mode: 0 follows the player at rate 8, 1 pans to canoFim at rate
    /// 4, and 2 returns to the player at rate 4; any other value leaves the position where it is.
    /// </summary>
    public static int TAMPA = 0;
    public Transform canoFim;

    float fastTimer;
    float fastAcumulador;
    EventTypes fastEvent;

    public void SetGravity(float force) {
        currentGravity = force;
    }

    public void Update() {
        if (canControl) {
            int touchN=0;
            // Any platform other than the macOS editor reads real touches; in the editor the left
            // button counts as one touch and the right button as two.
            if(isIphone) {
                touchN = Input.touchCount;
            }else if(Input.GetMouseButton(0)) {
                touchN = 1;
            }else if(Input.GetMouseButton(1)) {
                touchN = 2;
            }
            float angle = 0;
            if (touchN == 0) {  
                // On the first frame after release, the spin comes from how far camRot still lags
                // camRot2: a 20 degree gap gives 17, clamped to 0..50, and it is negated when
                // camRot lies counterclockwise of camRot2, so the spin keeps camRot2's direction.
                if(touchBegan) {
                    Vector3 a = camRot2.up;
                    Vector3 b = camRot.up;
                    deltaAngle = Vector2.Angle(a, b);
                    deltaAngle *= 0.85f;
                    deltaAngle = Mathf.Clamp(deltaAngle, 0, maxSpeed);
                    Vector3 temp = Vector3.Cross(new Vector3(a.x, a.y, 0), new Vector3(b.x, b.y, 0));
                    if (temp.z > 0)
                        deltaAngle *= -1;
                }
                // With no touch, camRot2 keeps turning at deltaAngle times 20 degrees per second,
                // while deltaAngle is eased toward zero further down, so the spin dies out.
                camRot2.Rotate(Vector3.forward * deltaAngle * Time.deltaTime * sensibilidade);
                touchBegan = false;
            } else { 
                if (isIphone) {
                    for (int i = 0; i < Input.touchCount; i++) {
                        // A new touch, or any change in the touch count, clears touchBegan, so the
                        // drag restarts from the current point instead of jumping.
                        if (lastTouchCount == Input.touchCount) {
                            if (Input.GetTouch(i).phase != TouchPhase.Began) 
                                continue;
                        }
                        touchBegan = false;
                    }
                    lastTouchCount = Input.touchCount;
                    tochPoint = Input.GetTouch(0).position;
                } else {
                    tochPoint = Input.mousePosition;
                }
                float distance = Vector2.Distance(tochPoint, screenCenter);
                bool rotated = false;
                if (touchN >=1 && distance > minDistanceFromCenter) {
                    // Touches in the top-left corner, inside the left 15% of the width and the top
                    // 18.8% of the height, never rotate.
                    if (tochPoint.x > Screen.width * 0.15f || tochPoint.y < Screen.height - Screen.height * 0.188f) {
                        if (touchBegan == false) {
                            // The reference is the unit vector from the touch to the centre; on a
                            // drag's first frame it equals endPoint, so the angle is zero.
                            startPoint = (screenCenter - tochPoint) / distance;
                            touchBegan = true;
                        }
                        endPoint = (new Vector2(Screen.width * 0.5f, screenHeight) - tochPoint).normalized;
                        // The angle the touch swept around the centre since the previous frame,
                        // given a sign by the cross product.
                        angle = Vector2.Angle(startPoint, endPoint);
                        Vector3 temp = Vector3.Cross(new Vector3(startPoint.x, startPoint.y, 0), new Vector3(endPoint.x, endPoint.y, 0));
                        if (temp.z > 0) {
                            angle *= -1;
                        }
                        startPoint = (screenCenter - tochPoint) / distance;
                        // A 2 degree sweep made a quarter screen width from the centre turns
                        // camRot2 by 2 * 0.5 * 3 = 3 degrees, so touches far from the centre turn
                        // faster.
                        angle *= distance / (Screen.width * 0.5f);
                        angle *= rotationSpeed;
                        camRot2.Rotate(Vector3.forward * angle);
                        rotated = true;
                    }
                }
                // A touch inside the dead zone or the corner ends the drag, so lifting the finger
                // then sets no new release spin.
                if (!rotated)
                    touchBegan = false;
            }

            camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, targetZoom, Time.deltaTime * 5);
            deltaAngle = Mathf.Lerp(deltaAngle, 0, Time.deltaTime * desaceleracao);
            // camRot only measures the release speed; the camera takes camRot2 directly in
            // LateUpdate.
            camRot.rotation = Quaternion.Slerp(camRot.rotation, camRot2.rotation, Time.deltaTime * 15);
        }
    }

    /// <summary>
    /// Control turns on for START, PAUSE_CLOSED and HELP_CLOSED, and off for the end menu, pause,
    /// retry, timer stop and hit. SUJA_BOCA mutes the spin event for 2 seconds, and the spike
    /// power-up swaps that event between ANGRY and VERY_FAST.
    /// </summary>
    public void EventListener(EventTypes eventType) {
        if (eventType == EventTypes.NONE)
            return;
        switch (eventType) {
            case EventTypes.START:
                canControl = true;
                // START shrinks the dead zone from 10% of the screen width to 5 pixels.
                minDistanceFromCenter = 5;
                break;
            case EventTypes.END_LEVEL_MENU:
                canControl = false;
                break;
            case EventTypes.PAUSE:
                canControl = false;
                break;
            case EventTypes.PAUSE_CLOSED:
                canControl = true;
                break;
            case EventTypes.HELP_CLOSED:
                canControl = true;
                break;
            case EventTypes.TRY_AGAIN:
                canControl = false;
                break;
            case EventTypes.STOP_TIMER:
                canControl = false;
                break;
            case EventTypes.HIT:
                canControl = false;
                break;
            case EventTypes.SUJA_BOCA:
                fastTimer = 2;
                break;
            case EventTypes.POWERUP_ESPINHOS:
                fastEvent = EventTypes.ANGRY;
                break;
            case EventTypes.POWERUP_ESPINHOS_OFF:
                fastEvent = EventTypes.VERY_FAST;
                break;
            default:
                break;
        }

        // After the level starts, losing control freezes the player body; regaining it unfreezes
        // the body and raises SAIU_DO_PAUSE, but only if the body was frozen.
        if (GameGUI.LEVEL_STARTED) {
            if (canControl == false) {
                target.rigidbody2D.isKinematic = true;
            } else if (target.rigidbody2D.isKinematic) {
                target.rigidbody2D.isKinematic = false;
                GameGUI.GAME_EVENT(EventTypes.SAIU_DO_PAUSE);
            }
        }
    }

    void Start() {
        target = ExplodePlump.PLUMP;
        GameGUI.GAME_EVENT += EventListener;
        minDistanceFromCenter = Screen.width * 0.1f;
        screenHeight = Screen.height * 0.5f;
        screenCenter = new Vector2(Screen.width * 0.5f, screenHeight);
        // Two empty scene objects act only as rotation holders, and both start at the camera's
        // rotation.
        camRot = new GameObject().transform;
        camRot.rotation = transform.rotation;
        camRot2 = new GameObject().transform;
        camRot2.rotation = transform.rotation;
        isIphone = Application.platform != RuntimePlatform.OSXEditor;
        targetZoom = camera.orthographicSize;
        transform.position = new Vector3(target.position.x, target.position.y, -10);
        // With help shown, control stays off until HELP_CLOSED; otherwise PAUSE_CLOSED reaches
        // EventListener, subscribed just above, and turns control on.
        if (ShowHelpAtStart) {
            GameGUI.GAME_EVENT(EventTypes.HELP);
            canControl = false;
        } else {
            GameGUI.GAME_EVENT(EventTypes.PAUSE_CLOSED);
        }
        fastEvent = EventTypes.VERY_FAST;
    }

    void OnDestroy() {

    }

    void Awake() {
        // Exposes SetGravity through a static handler so other scripts can change the gravity
        // strength.
        SET_GRAVITY = new SetGravityHandler(SetGravity); 
        CAM = camera;
        currentGravity = 15;
    }

    void LateUpdate() {
        
        transform.rotation = camRot2.rotation;
        // Time.fixedDeltaTime is a constant, so each rendered frame closes the same fraction of
        // the gap whatever the frame time.
        if(TAMPA == 0)
            transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, -10), Time.fixedDeltaTime * 8);
        if(TAMPA == 1)
            transform.position = Vector3.Lerp(transform.position, new Vector3(canoFim.position.x, canoFim.position.y, -10), Time.fixedDeltaTime * 4);
        if(TAMPA == 2)
            transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y, -10), Time.fixedDeltaTime * 4);
    }


    
    void FixedUpdate() {
       
        // Gravity points along the camera's down, so rolling the view rolls the world; while
        // control is on, the player also gets a small extra push the same way.
        Physics2D.gravity = -transform.up * currentGravity;
        if (canControl) {
            target.rigidbody2D.AddForce(-transform.up * 0.1f);
            // Spinning above 45 degrees per second either way raises fastEvent on every physics
            // step. After more than 1 second of that total, a 0.8 second pause follows.
            if (fastTimer < 0) {
                if (Mathf.Abs(target.rigidbody2D.angularVelocity) > 45) {
                    GameGUI.GAME_EVENT(fastEvent);
                    fastAcumulador += Time.fixedDeltaTime;
                    if (fastAcumulador > 1) {
                        fastTimer = 0.8f;
                        fastAcumulador = 0;
                    }
                }
            } else {
                fastTimer -= Time.fixedDeltaTime;
            }
        }
    }
}
