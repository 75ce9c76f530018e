/*
 * Turns a touch swipe into a ball throw. StartThrow records the time and point and marks the
 * current ball. EndThrow aims with a raycast, turns the swipe speed into a velocity and releases
 * the ball. NewThrow spawns the next kinematic ball only after the current one has been marked.
 */
using UnityEngine;

public class Throw : MonoBehaviour {
	private int FingerID;
	public Transform ShootStart;
	public GameObject Flummi;
	private float time;
	private float time2;
	private Vector3 startPosition;
	public bool Tossing = false;
	private GameObject Button;
	private GameObject Text;
	private GameObject flum;
	private Flummi flumScript;
 	public Game game;
	private GameObject FlumToThrow;
	private SoundManager soundManager;
	private float height = Screen.height;
	private float width = Screen.width;
	private Fan fan;
	public ParticleEmitter collisionemit;
	private Camera mainCam;
	void Start () {
		Text = GameObject.Find ("ButtonText");
		Button = GameObject.Find ("Button");
		soundManager = GameObject.Find ("SoundManager").GetComponent<SoundManager>();
		NewThrow ();
		if (Application.loadedLevel == 3)
			fan = GameObject.Find ("FanScript").GetComponent<Fan> ();
	}

	private void Level3(){
		if (Application.loadedLevel == 3) {
			fan.flum = flum;
		}
	}

	private void mouseTest(){
		if (Input.GetMouseButtonDown (0)) {
			StartThrow (Input.mousePosition);
		} else {
			if(Input.GetMouseButtonUp(0))
				EndThrow(Input.mousePosition);
		}
	}
	Touch[] Touches;
	void Update () {
		// No throw input is taken once lives run out or while paused, and at most one touch event
		// is handled per frame.
		if (game.lives <= 0 || Util.Pause)
			return;
		Touches = Input.touches;
		for (int i=0; i < Touches.Length; i ++) {
			if (Touches [i].phase == TouchPhase.Began) {
				FingerID = Touches [i].fingerId;
				StartThrow (Touches [i].position);
				return;
			} else if (Touches [i].phase == TouchPhase.Ended && FingerID == Touches[i].fingerId) {
				EndThrow (Touches [i].position);
				return;
			}
		}
	}

	public void NewThrow(){
		// FlumToThrow differs from flum until StartThrow marks the current ball, which blocks a
		// second spawn; both start null, so the first call spawns.
		if (FlumToThrow != flum)
			return;
		Tossing = false;
		flum = (GameObject)GameObject.Instantiate (this.Flummi, this.ShootStart.position, Quaternion.identity);
		flum.rigidbody.isKinematic = true;
		flumScript = flum.GetComponent<Flummi> ();
		flumScript.throwScript = this;
	}
	
	public void StartThrow(Vector3 pos){
		if (!this.Tossing && flumScript != null && !flumScript.Animating && !flumScript.Animating2) {
			this.time = Time.time;
			this.startPosition = pos;
			FlumToThrow = flum;
		}
	}

	private	void EndThrow(Vector3 position){
		if ((FlumToThrow != flum) || this.Tossing)
			return;
	
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(position);  
		
		// Test for hit
		
		if (Physics.Raycast (ray.origin, ray.direction, out hit, Mathf.Infinity)) {
			ShootStart.LookAt(hit.point);
		}
		
		this.time2 = Time.time;
		position.z = startPosition.z;
		float dt = this.time2 - this.time;
		if (dt < 0.02f)
			return;

		// Distance in inches is divided by the swipe time and scaled by 17, so a 2 inch swipe in
		// 0.2 s gives 2 / 0.2 * 17 = 170.
		float speed = (this.startPosition/Screen.dpi - position/Screen.dpi).magnitude;
		speed /= dt;
		speed*= 17;
		Vector3 rotation = ShootStart.eulerAngles;
		// Only the yaw from the raycast aim is kept; the pitch is fixed at -50 degrees.
		rotation.x = -50f;
		ShootStart.eulerAngles = rotation;
		Rigidbody rb = flum.rigidbody;
		Vector3 force = ShootStart.forward * speed;
		// A rejected swipe leaves the ball kinematic and unthrown, so the player can swipe again.
		if(force.z < 55 || speed > 850) return;
		Level3 ();
		flum.rigidbody.isKinematic = false;
		rb.angularVelocity = new Vector3 (70f, 0f, 0f);
		this.Tossing = true;
		if(game.saver.Shadows){
			flum.renderer.receiveShadows = true;
			flum.renderer.castShadows = true;
		}
		flumScript.thrown = true;
		soundManager.PlaySound ("ThrowSound");
		// The upward cap is applied after the checks, so it does not change which throws are
		// accepted.
		if (force.y > 170)
			force.y = 170;
		rb.velocity = force;

	}
	public void CollideSound(){
		soundManager.PlaySound ("CollideSound");
	}
	public void CollideBasketSound(){
		soundManager.PlaySound ("CollideBasketSound");
	}
	public void AlarmSound(){
		soundManager.PlaySound ("AlarmSound");
	}
	public bool CheckEndGame(){
		// The game ends only when no ball is in flight, so a last ball still finishes.
		if(game.lives <= 0 && !Tossing){
			game.EndGame();
			return true;
		}
		return false;
	}

	public void emitCollision(Vector3 pos){
		collisionemit.transform.position = pos;
		collisionemit.Emit ();
	}
}
