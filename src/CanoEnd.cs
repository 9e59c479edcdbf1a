/*
 * Opens the exit pipe when ABRE_TAMPA is raised, running a timed sequence through Invoke. At once
 * PAUSE is raised and the camera pans to canoFim (TAMPA 1). At 0.3 seconds the stopper's collider
 * turns off, the lid is launched and spun, and the pipe squash starts. At 0.8 seconds the pipe
 * front appears and the camera heads back (TAMPA 2). At 1.0 seconds the camera follows the player
 * again and PAUSE_CLOSED gives control back.
 */
using UnityEngine;

public class CanoEnd : MonoBehaviour {

    public HitCurve[] curves;
    public float speed;
    Vector3 startScale;

    float timer;

    public Transform angleParent;

    bool started;
    bool ligado;
    public GameObject canoFront;
    public GameObject tampa;

    public ParticleEmitter particula1;
    public ParticleEmitter particula2;
    public BoxCollider2D colliderRolha;

    public Transform canofront;

    void Awake() {
        startScale = angleParent.localScale;
        GameGUI.GAME_EVENT += EventListener;
    }

    void OnDestroy() {
        GameGUI.GAME_EVENT -= EventListener;
    }

    /// <summary>
    /// timer runs from 0 to 1 at speed units per second, and each curve adds its axes times its
    /// value to the starting scale. Once timer passes 1, the animation stops at the curves' values
    /// for 0.
    /// </summary>
    void CanoAnimation() {
        timer += Time.deltaTime * speed;
       
        if (timer > 1) {
            timer = 0;
            ligado = false;
        }
        Vector3 vec = Vector3.zero;
        for (int i = 0; i < curves.Length; i++) {
            vec += curves[i].eixos * curves[i].curve.Evaluate(timer);
        }
        angleParent.localScale = startScale + vec*1;
    }

    void AtivaCano() {
        canoFront.SetActive(true);
        particula2.emit = true;
    }

    void AbreTampa() {
        canofront.position -= Vector3.forward;
        colliderRolha.enabled = false;
        ligado = true;
        Invoke("AtivaCano", 0.5f);
        Invoke("VoltaCam", 0.5f);
        particula1.Emit();
        tampa.rigidbody.isKinematic = false;
        // The lid flies mostly upward at 7 plus 1 sideways in its own frame, spinning at 10 around
        // z.
        tampa.rigidbody.velocity = tampa.transform.up*7 + tampa.transform.right;
        tampa.rigidbody.angularVelocity = Vector3.forward*10;
        AudioManager.PLAY(transform, "mola", 1);
    }

    void VoltaCam() {
        CamControl.TAMPA = 2;
        Invoke("Termina", 0.2f);
    }

    void Termina() {
        CamControl.TAMPA = 0;
        GameGUI.GAME_EVENT(EventTypes.PAUSE_CLOSED);
    }

    void Inicia() {
        GameGUI.GAME_EVENT(EventTypes.PAUSE);
        Invoke("AbreTampa", 0.3f);
        CamControl.TAMPA = 1;
    }

    public void EventListener(EventTypes eventType) {
        if (eventType == EventTypes.NONE)
            return;
        // Invoke with zero delay runs Inicia on a later frame rather than inside the event call.
        if (eventType == EventTypes.ABRE_TAMPA) {
            Invoke("Inicia", 0);
        }
    }
	
    void Update() {
        if (ligado) {
            CanoAnimation();
        }       
    }
}
