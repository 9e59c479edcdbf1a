/*
 * Plays the start pipe's launch once. Its first Update raises PIPE_TOUCH and switches on the
 * squash animation, which begins on the next frame. At 0.3 of the animation, a kinematic player is
 * released upward at 10 units per second with a sound and particles. When the animation ends,
 * START and then PAUSE_CLOSED are raised.
 */
using UnityEngine;

public class CanoStart : MonoBehaviour {
    public HitCurve[] curves;
    public float speed;
    Vector3 startScale;

    float timer;

    public Transform angleParent;
    public Transform angleChildren;

    float impactForce;
    
    Transform plump;

    public ParticleEmitter particlePop;

    bool started;
    Camera cam;
    public LayerMask canoMask;
    bool ligado;
    
    /// <summary>
    /// Disabling on PAUSE or HELP stops Update, and with it the animation; PAUSE_CLOSED resumes it
    /// where it left off.
    /// </summary>
    public void EventListener(EventTypes eventType) {
        if (eventType == EventTypes.NONE)
            return;
        if (eventType == EventTypes.PAUSE_CLOSED) {
            enabled = true;
        }
        if (eventType == EventTypes.HELP) {
            enabled = false;
        }
        if (eventType == EventTypes.PAUSE) {
            enabled = false;
        }
    }

    void Awake() {
        GameGUI.GAME_EVENT += EventListener;
        startScale = angleParent.localScale;
        impactForce = 1;
    }
    
    void CanoAnimation() {
        timer += Time.deltaTime * speed;

        // Once past 1 the animation stops for good, since ligado is set only on the first Update.
        if (timer > 1) {
            timer = 0;
            ligado = false;
            GameGUI.GAME_EVENT(EventTypes.START);
            GameGUI.GAME_EVENT(EventTypes.PAUSE_CLOSED);
        }
        Vector3 vec = Vector3.zero;
        for (int i = 0; i < curves.Length; i++) {
            vec += curves[i].eixos * curves[i].curve.Evaluate(timer);
        }
        // The kinematic check makes the launch happen only once, even though the timer stays above
        // 0.3 on later frames.
        if (timer > 0.3f && plump.rigidbody2D.isKinematic == true) {
            plump.rigidbody2D.isKinematic = false;
            plump.rigidbody2D.velocity = transform.up *10;            
            AudioManager.PLAY(transform, "mola", 1);
            particlePop.Emit();
        }
        angleParent.localScale = startScale + vec * impactForce;
    }

    void Start() {
        plump = ExplodePlump.PLUMP;
        cam = CamControl.CAM;
    }

    void Update() {
        if (ligado) {
            CanoAnimation();
        }
        if (started == false) {
             GameGUI.GAME_EVENT(EventTypes.PIPE_TOUCH);
             started = true;
             ligado = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {        
        // After any collider leaves the trigger, the pipe's collider turns solid for all later
        // contacts.
        collider2D.isTrigger = false;        
    }
}
