/*
 * Turns touches into two virtual sticks: movement on the left half of the screen, rotation on the
 * right. Update claims a finger that begins inside a starting area and anchors that stick's
 * background and knob there. After a short hold it fades the stick in, then drags the knob, clamps
 * it and publishes the offset in position or rotation. Ending or cancelling the finger frees the
 * stick, zeroes its output and fades it out. The showing flags change only after the fade time,
 * through Invoke.
 */
using UnityEngine;

public class MobileJoystick : MonoBehaviour {
	
	public GameObject movementbg;
	public GameObject movementjoystick;
	public GameObject rotationbg;
	public GameObject rotationjoystick;
	
	private Color activeColor;
	private float colorTweenTime = 0.125f;
	
	/// <summary>
	/// Pixel areas with a 50 px margin: on a 1000x600 screen, movement spans x 50–450 and rotation
	/// spans x 550–950, both with y 50–550, so the two never overlap.
	/// </summary>
	private Rect validMovementStartingArea;
	private Rect validRotationStartingArea;
	
	/// <summary>
	/// Time.time when each finger was claimed. The stick is neither shown nor moved until
	/// tapTolerance has passed, so a quick tap never brings it up.
	/// </summary>
	private float touchedMovementFingerDownAt = 0;
	private float touchedRotationFingerDownAt = 0;
	private float tapTolerance = 0.1f;
	/// <summary>
	/// Largest distance the knob may sit from its anchor, in screen-fraction units.
	/// </summary>
	private float max = 0.1f;
	
	private bool validMovementClick = false;
	private bool validRotationClick = false;
	
	public bool movementStickShowing = false;
	public bool rotationStickShowing = false;
	
	public bool gameover;
	
	/// <summary>
	/// -1 means the stick is free; otherwise it holds the Touch.fingerId being tracked.
	/// </summary>
	private int movementFingerId = -1;
	private int rotationFingerId = -1;
	
	/// <summary>
	/// Knob offsets times 10; with max at 0.1, each component stays within -1 to 1.
	/// </summary>
	public Vector2 position;
	public Vector2 rotation;
	
	// Use this for initialization
	void Start () {
		activeColor = new Color(0.5f, 0.5f, 0.5f, 0.25f);
		
		validMovementStartingArea = new Rect (50f, 50f, (Screen.width / 2) - 100, Screen.height - 100);
		validRotationStartingArea = new Rect ((Screen.width / 2) + 50, 50f, (Screen.width / 2) - 100, Screen.height - 100);
	}
	
	void OnAwake(){
		gameover = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!gameover){
		// On a frame with no touches both sticks fade out, but finger ids and outputs are left
		// unchanged.
		if (Input.touchCount == 0) {
			HideMovementJoystick();
			HideRotationJoystick();
		}
		
		foreach (var t in Input.touches) {
			if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended) {
				if (movementFingerId == t.fingerId) {
					movementFingerId = -1;
					position = Vector2.zero;
					HideMovementJoystick();
				}
				
				if (rotationFingerId == t.fingerId) {
					rotationFingerId = -1;
					rotation = Vector2.zero;
					HideRotationJoystick();
				}
			}
			
			if (movementFingerId == t.fingerId && Time.time > touchedMovementFingerDownAt + tapTolerance) {
				if (movementStickShowing) {
					UpdateMovement (t.position);
				} else {
					ShowMovementJoystick();
				}
			}
			
			if (rotationFingerId == t.fingerId && Time.time > touchedRotationFingerDownAt + tapTolerance) {
				if (rotationStickShowing) {
					UpdateRotation (t.position);
				} else {
					ShowRotationJoystick();
				}
			}
			
			// ID the start position
			if (t.phase == TouchPhase.Began) {
				if (movementFingerId == -1 && validMovementStartingArea.Contains(t.position)) {
						SetMovementAnchor(t.position);
						touchedMovementFingerDownAt = Time.time;
						movementFingerId = t.fingerId;
				}
				
				if (rotationFingerId == -1 && validRotationStartingArea.Contains(t.position)) {
					SetRotationAnchor (t.position);
					touchedRotationFingerDownAt = Time.time;
					rotationFingerId = t.fingerId;
				}
			}
		}

		}
		if (gameover) {
			HideMovementJoystick();
			HideRotationJoystick();
		}
	}
	
	/// <summary>
	/// Touch pixels are divided by the screen size to match the anchor's 0–1 space. The offset is
	/// taken after clamping.
	/// </summary>
	private void UpdateRotation (Vector3 newRot) {
		rotationjoystick.transform.position = new Vector3 (newRot.x / Screen.width, newRot.y / Screen.height, 0);
		rotationjoystick.transform.position = LimitJoystickPosition (rotationbg.transform.position, rotationjoystick.transform.position);
		
		rotation = (rotationjoystick.transform.position - rotationbg.transform.position) * 10;
	}
	
	private void UpdateMovement (Vector3 newPos) {
		movementjoystick.transform.position = new Vector3 (newPos.x / Screen.width, newPos.y / Screen.height, 0);
		movementjoystick.transform.position = LimitJoystickPosition (movementbg.transform.position, movementjoystick.transform.position);
		
		position = (movementjoystick.transform.position - movementbg.transform.position) * 10;
	}
	
	/// <summary>
	/// Clamps to a circle of radius max. Anchor (0.5,0.5) with touch (0.8,0.9) is 0.5 away; the
	/// direction (0.6,0.8) gives (0.56,0.58).
	/// </summary>
	private Vector3 LimitJoystickPosition (Vector3 anchor, Vector3 downPosition) {
		var pos = downPosition;
		if (Vector3.Distance (anchor, downPosition) > max) {
			var direction = downPosition - anchor;
			direction.Normalize();
			pos = direction * max + anchor;
		}
		
		return pos;
	}
	
	/// <summary>
	/// Update then skips touch handling and fades both sticks out on every frame.
	/// </summary>
	public void Disable(){
		gameover = true;
	}
	
	/// <summary>
	/// Background and knob jump to the touch, so the output reads zero until the finger moves.
	/// </summary>
	private void SetRotationAnchor (Vector3 newRot) {
		var anchor = new Vector3 (newRot.x / Screen.width, newRot.y / Screen.height, 0);
		rotationjoystick.transform.position = anchor;
		rotationbg.transform.position = anchor;
		
		rotation = Vector2.zero;
	}
	
	private void SetMovementAnchor (Vector3 newPos) {
		var anchor = new Vector3 (newPos.x / Screen.width, newPos.y / Screen.height, 0);
		movementjoystick.transform.position = anchor;
		movementbg.transform.position = anchor;
		
		position = Vector2.zero;
	}
	
	/// <summary>
	/// The showing flag turns true only once the fade time ends, and only then does Update start
	/// moving the knob.
	/// </summary>
	private void ShowMovementJoystick () {
		iTween.ColorTo(movementjoystick, activeColor, colorTweenTime);
		iTween.ColorTo(movementbg, activeColor, colorTweenTime);
		Invoke ("SetMovementStickShowing", colorTweenTime);
	}
	
	private void HideMovementJoystick () {
		iTween.ColorTo(movementjoystick, Color.clear, colorTweenTime);
		iTween.ColorTo(movementbg, Color.clear, colorTweenTime);
		Invoke ("SetMovementStickHidden", colorTweenTime);
	}
	
	private void ShowRotationJoystick () {
		iTween.ColorTo(rotationjoystick, activeColor, colorTweenTime);
		iTween.ColorTo(rotationbg, activeColor, colorTweenTime);
		Invoke ("SetRotationStickShowing", colorTweenTime);
	}
	
	private void HideRotationJoystick () {
		iTween.ColorTo(rotationjoystick, Color.clear, colorTweenTime);
		iTween.ColorTo(rotationbg, Color.clear, colorTweenTime);
		Invoke ("SetRotationStickHidden", colorTweenTime);
	}
	
	private void SetMovementStickShowing () {
		movementStickShowing = true;
	}
	
	private void SetMovementStickHidden () {
		movementStickShowing = false;
	}
	
	private void SetRotationStickShowing () {
		rotationStickShowing = true;
	}
	
	private void SetRotationStickHidden () {
		rotationStickShowing = false;
	}
}
