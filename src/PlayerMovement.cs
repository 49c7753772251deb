/*
 * Drives one soldier: Update turns it toward a target point, then walks it there, with MoveTo and
 * TurnTo setting the targets. Attack spends movement points and resolves damage, using a
 * distance-sorted raycast for ranged shots. Selection drives the halo and the OnGUI stat panel,
 * and a dead soldier is deactivated and skipped by Update.
 */
using UnityEngine;
using System;
using System.Linq;

public class PlayerMovement: MonoBehaviour {

	public Animator animator;
	public Rigidbody body;

	public ParticleSystem fireEffect;

	public AudioManager audioManager;

	public string playerName;

	public int maxMovement; //Max movement of character
	public int movement; //Current movement
	public int maxHP;
	public int hp;

	public float rotationSpeed = 100f;
	public float moveSpeed = 0.01f;

	private bool isSelected = false;
	private Vector3 targetPosition;
	/// <summary>
	/// When this equals the current position, no turn is pending; Update and IsPlayerMoving rely on
	/// that.
	/// </summary>
	private Vector3 targetRotation;
	/// <summary>
	/// Marks the final waypoint, so the walk animation only stops there instead of between steps.
	/// </summary>
	private bool isLast;

	private int annoyedCounter = 0;

	/// <summary>
	/// Speed multiplier for turning and walking, raised by plus and lowered by minus but never
	/// below 1.
	/// </summary>
	private float modifier = 1f;

	void Start () {
		animator = GetComponent<Animator>();
		body = GetComponent<Rigidbody>();
		targetPosition = transform.position;
		targetRotation = transform.position;
	}

	void Update () {
		if (!Alive) {
			return;
		}
		if (targetPosition != transform.position || targetRotation != transform.position) {
			Vector3 targetDir = targetRotation - transform.position;
			float step = modifier * 5 * Time.deltaTime;

			Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
			// RotateTowards returns the forward vector unchanged once facing the target, so the
			// walk begins only after turning ends.
			if (newDir == transform.forward) {
				if (targetPosition != transform.position) {
					//rotate to face the correct direction then stop rotating and move
					transform.position = Vector3.MoveTowards(transform.position, targetPosition, modifier * moveSpeed * Time.deltaTime);
					animator.SetBool ("movement", true);
				}
				targetRotation = transform.position;
			} else {
				transform.forward = newDir;
				if(isLast) {
					animator.SetBool ("movement", false);
				}
			}
		} else {
			// == holds within 1e-5, so a walk can stop just short of its tile: settle on it exactly.
			transform.position = targetPosition;
			if (isLast) {
				animator.SetBool ("movement", false);
			}
		}

		//Fast-forward
		if (Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.KeypadPlus)) {
			modifier++;
		} else if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus)) {
			if (modifier > 1) {
				modifier--;
			}
		}
	}

	public void OnGUI () {
		if (isSelected) {
			GUI.TextArea(new Rect(10, 10, 200, 150), string.Format (
				"Soldier: {0}\r\nHP: {1} / {2}\r\nMovement: {3} / {4}", playerName, hp, maxHP, movement, maxMovement));
		}
	}

	public void MoveTo(Vector3 targetPosition, bool isLast) {
		// Flattening the height keeps the turn horizontal and the walk on the soldier's own level.
		targetPosition.y = transform.position.y;
		this.targetRotation = targetPosition;
		this.targetPosition = targetPosition;
		this.isLast = isLast;
	}

	public void TurnTo(Vector3 targetPosition) {
		targetPosition.y = transform.position.y;
		this.targetRotation = targetPosition;
		this.isLast = true;
	}
	
	public void StopMoving() {
		animator.SetBool ("movement", false);
	}
	
	public void SelectPlayer() {
		if (isSelected) {
			//Disturb them, blink audio
			annoyedCounter++;
			// The tenth repeat click in a row resets the counter to 0 and plays the normal click
			// again.
			if (annoyedCounter > 9) {
				annoyedCounter = 0;
			}
		} else {
			annoyedCounter = 0;
		}

		if (annoyedCounter >= 3) {
			// The fourth click in a row on a selected soldier gives counter 3 and plays annoyed
			// clip 0; counter 9 gives clip 6.
			audioManager.PlayAnnoyed(annoyedCounter - 3);
		} else {
			audioManager.Play(AudioManager.AUDIO.CLICK);
		}
		isSelected = true;
		ToggleHalo();
	}
	
	public void DeselectPlayer() {
		isSelected = false;
		ToggleHalo();
	}

	/*
	 * Attack types
	 * 
	 * 0 - Assault rifle shoot (60 movement)
	 * 1 - Assault rifle burst (40 movement)
	 * 2 - Knife attack (20 movement)
	 * 
	 */
	public void Attack(int attackType, PlayerMovement target) {
		bool hasLOS = false; //If line of sight is set to true, attack. What kind of attack determines the reliability of the attack

		switch (attackType) {
		case 0: {
			if (movement >= 60) {
				movement -= 60;
				hasLOS = true;
				animator.Play("assault_combat_shoot");

				fireEffect.Play ();
				audioManager.Play (AudioManager.AUDIO.ATTACK);
			}
			break;
		}
		
		case 1: {
			if (movement >= 40) {
				movement -= 40;
				hasLOS = true;
				animator.Play ("assault_combat_shoot_burst");
			}
			break;
		}

		case 2: {
			if (movement >= 20) {
				movement -= 20;
				animator.Play("attack");
				audioManager.Play(AudioManager.AUDIO.ATTACK);
				// The knife deals 40 damage directly; hasLOS stays false, so the ray test below is
				// skipped.
				target.hp -= 40;
				if (target.hp <= 0) {
					target.audioManager.Play(AudioManager.AUDIO.DEATH);
					target.Alive = false;
				}
			}
			break;
		}
		}

		if (hasLOS) {
			//Atakujac strzela bezposrednio w gracza i jest w promieniu ataku (config?)
			float attackDistance = 25f;
			if (Vector3.Distance (transform.position, target.transform.position) < attackDistance) {
				/*
				 * Lets shoot the target
				 */
				
				Vector3 targetPosition = target.transform.position;
				// The ray is as long as the range, and RaycastAll returns hits in no set order,
				// hence the sort by distance.
				RaycastHit[] allHits = Physics.RaycastAll(transform.position, targetPosition - transform.position, attackDistance);

				foreach (RaycastHit hit in allHits.OrderBy(x => x.distance)) {
					// Floor hits are ignored and a wall ends the shot; any other object in between
					// does not block it.
					if (hit.transform.tag == "floor") {
						continue;
					} else if (hit.transform.tag == "wall") {
						break;
					}

					if (hit.transform == target.transform) {
						//The target is on LOS, shoot him down
						bool hasHit = false;

						//Let's roll!
						if (hit.distance <= 2) {
							hasHit = true;
						} else if (hit.distance > 2 && hit.distance <= 4) {
							// Random.Range on ints gives 0 to 99, so this is an 89% chance;
							// farther bands give 69, 39, 19 and 9%.
							hasHit = UnityEngine.Random.Range(0, 100) > 10;
						} else if (hit.distance > 4 && hit.distance <= 7) {
							hasHit = UnityEngine.Random.Range(0, 100) > 30;
						} else if (hit.distance > 7 && hit.distance <= 12) {
							hasHit = UnityEngine.Random.Range(0, 100) > 60;
						} else if (hit.distance > 12 && hit.distance <= 20) {
							hasHit = UnityEngine.Random.Range(0, 100) > 80;
						} else {
							hasHit = UnityEngine.Random.Range(0, 100) > 90;
						}

						if (hasHit) {
							// Each hit deals 25 damage, and reaching zero or below deactivates the
							// target.
							target.hp -= 25;
							if (target.hp <= 0) {
								target.audioManager.Play(AudioManager.AUDIO.DEATH);
								target.Alive = false;
							} else {
								target.audioManager.Play(AudioManager.AUDIO.HURT);
							}
						} else {
							audioManager.Play(AudioManager.AUDIO.MISS);
						}
					}

				}
			}
		}
	}

	public bool IsPlayerSelected() {
		return isSelected;
	}

	public bool IsPlayerMoving() {
		return targetPosition != transform.position || targetRotation != transform.position;
	}

	public bool Alive {
		get { 
			// Alive is read from hp, but setting it only toggles the object; hp is not changed.
			return hp > 0;
		}
		set { 
			gameObject.SetActive(value);
		}
	}
	
	private void ToggleHalo() {
		// Halo is looked up by name on the child called glow and treated as a generic Behaviour to
		// toggle it.
		Behaviour halo = gameObject.transform.Find ("glow").GetComponent("Halo") as Behaviour;
		halo.enabled = isSelected;
	}
}
