/*
 * Drives a four-wheeled vehicle on 2D wheel joints that the hero boards and steers. A trigger
 * tagged hand calls StartWorking, which hides the walking hero, shows the seated one and sets on.
 * While on is set, Update turns the Horizontal axis into mult, sends it through VezdehodMoving to
 * all four joint motors, and handles braking, boosting and nitro; Action calls StopWorking.
 * Whether driven or not, every frame keeps the drawn tyres and shadows on the physics wheels and
 * rights the body past critAngle.
 */
using System;
using UnityEngine;

public class Vezdehod : MonoBehaviour
{
	/// <summary>
	/// Each tire copies the local position of the wheel with the same index, so wheel must be at
	/// least as long as tire; Update also reads wheel[4] and wheel[5].
	/// </summary>
	public Transform[] tire;

	public Transform[] wheel;

	public Animator animGear1;

	public Animator animGear2;

	public Animator animVint;

	public Animator animTire1;

	public Animator animTire1a;

	public Animator animTire2;

	public Animator animTire3;

	public Animator animTire3a;

	public Animator animTire4;

	/// <summary>
	/// Scales a wheel body's angular velocity into the rot parameter of the tyre animators.
	/// </summary>
	[Header("NEW_BELARUS")]
	public float animrotmult;

	public ParticleSystem psSmoke;

	public CameraNovem scrCam;

	public Hero scrHero;

	public WheelJoint2D wj1;

	public WheelJoint2D wj2;

	public WheelJoint2D wj3;

	public WheelJoint2D wj4;

	public Transform target;

	public Transform handTarget;

	public Transform leverIK;

	public Transform IKStartPos;

	public GameObject goHero;

	public GameObject goHeroIn;

	public Transform camTarget;

	public float wheelForce;

	public bool right;

	public Transform outPos;

	public Rigidbody2D rb;

	public Rigidbody2D rbHero;

	private Vector2 startpos;

	public float rbRotation;

	public float torgMult;

	/// <summary>
	/// Tilt in degrees, either way, beyond which Update applies a righting torque.
	/// </summary>
	public float critAngle;

	/// <summary>
	/// Holds the full velocity magnitude from the latest Update, not just its x part, so it is
	/// never negative.
	/// </summary>
	public float rbspeedX;

	public Rigidbody2D rbWheel1;

	public Rigidbody2D rbWheel2;

	public Rigidbody2D rbWheel3;

	public Rigidbody2D rbWheel4;

	/// <summary>
	/// Follows the Horizontal axis, changing by at most multchangespeed per second; its sign also
	/// picks the nitro direction.
	/// </summary>
	public float mult;

	public float multchangespeed;

	/// <summary>
	/// Picks which of blue, yellow and softred is shown on enable; other values leave all three as
	/// they were.
	/// </summary>
	public int state;

	public GameObject blue;

	public GameObject yellow;

	public GameObject softred;

	public GameObject nitro;

	public bool haveNitro;

	public bool on;

	public Lever lever;

	public float nitroForce;

	/// <summary>
	/// Cooldown left after a nitro push; it and canNitro start at their defaults, so the first
	/// Update already allows nitro.
	/// </summary>
	private float tmrNitro;

	private bool canNitro;

	public AudioSource sorMotor;

	public AudioSource sor;

	public AudioSource sorBrake;

	public AudioClip sndCollis;

	public AudioClip sndNitro;

	public AudioClip sndMotStart;

	public AudioClip sndMotStop;

	public AudioClip sndBrake;

	public ParticleSystem psNitro;

	public float wheelDamping;

	public float wheelFreq;

	public float inNear;

	public float inFar;

	public float outNear;

	public float outFar;

	public Transform trRayStart_1;

	public Transform trRayStart_2;

	public Transform trRayStart_3;

	public Transform trRayStart_4;

	public Transform trShadow_1;

	public Transform trShadow_2;

	public Transform trShadow_3;

	public Transform trShadow_4;

	public SpriteRenderer sprenShadow_1;

	public SpriteRenderer sprenShadow_2;

	public SpriteRenderer sprenShadow_3;

	public SpriteRenderer sprenShadow_4;

	public LayerMask layerM;

	/// <summary>
	/// Pushes along world negative x with 10000 per unit of last measured speed, e.g. speed 3 gives
	/// -30000; since rbspeedX is a magnitude the push never points the other way.
	/// </summary>
	public void ForceCollis()
	{
		rb.AddForce(new Vector2(-rbspeedX * 10000f, 0f));
	}

	private void OnEnable()
	{
		on = false;
		psSmoke.Stop();
		goHeroIn.SetActive(false);
		switch (state)
		{
		case 0:
			blue.SetActive(true);
			yellow.SetActive(false);
			softred.SetActive(false);
			break;
		case 1:
			blue.SetActive(false);
			yellow.SetActive(true);
			softred.SetActive(false);
			break;
		case 2:
			blue.SetActive(false);
			yellow.SetActive(false);
			softred.SetActive(true);
			break;
		}
		nitro.SetActive(haveNitro);
		// JointSuspension2D is a struct, so each copy is edited and then assigned back; editing
		// the copy alone would not reach the joint.
		JointSuspension2D suspension = wj1.suspension;
		JointSuspension2D suspension2 = wj2.suspension;
		JointSuspension2D suspension3 = wj3.suspension;
		JointSuspension2D suspension4 = wj4.suspension;
		suspension.dampingRatio = wheelDamping;
		suspension2.dampingRatio = wheelDamping;
		suspension3.dampingRatio = wheelDamping;
		suspension4.dampingRatio = wheelDamping;
		suspension.frequency = wheelFreq;
		suspension2.frequency = wheelFreq;
		suspension3.frequency = wheelFreq;
		suspension4.frequency = wheelFreq;
		wj1.suspension = suspension;
		wj2.suspension = suspension2;
		wj3.suspension = suspension3;
		wj4.suspension = suspension4;
	}

	private void Update()
	{
		// Wheel transforms 4 and 5 are kept on wheels 0 and 2 in local position and rotation.
		wheel[4].transform.localPosition = wheel[0].transform.localPosition;
		wheel[5].transform.localPosition = wheel[2].transform.localPosition;
		wheel[4].transform.rotation = wheel[0].transform.rotation;
		wheel[5].transform.rotation = wheel[2].transform.rotation;
		// Each ray looks 5 units down on layerM; the shadow moves only for hits on layer 8 or 11,
		// other hits keep its old spot but still recompute alpha from it, and no hit makes it
		// fully transparent.
		RaycastHit2D hit1 = Physics2D.Raycast(trRayStart_1.position, Vector2.down, 5f, layerM);
		if (hit1.collider != null)
		{
			if (hit1.collider.gameObject.layer == 8 || hit1.collider.gameObject.layer == 11)
			{
				trShadow_1.position = hit1.point;
			}
			float dist1 = Vector2.Distance(trRayStart_1.position, trShadow_1.position);
			if (dist1 < 5f)
			{
				// Alpha runs from 1.1 at contact toward 0.1 at 5 units, e.g. 2.5 units gives 0.6; at
				// 5 or more the previous colour stays.
				sprenShadow_1.color = new Color(1f, 1f, 1f, 1.1f - dist1 / 5f);
			}
		}
		else
		{
			sprenShadow_1.color = new Color(1f, 1f, 1f, 0f);
		}
		RaycastHit2D hit2 = Physics2D.Raycast(trRayStart_2.position, Vector2.down, 5f, layerM);
		if (hit2.collider != null)
		{
			if (hit2.collider.gameObject.layer == 8 || hit2.collider.gameObject.layer == 11)
			{
				trShadow_2.position = hit2.point;
			}
			float dist2 = Vector2.Distance(trRayStart_2.position, trShadow_2.position);
			if (dist2 < 5f)
			{
				sprenShadow_2.color = new Color(1f, 1f, 1f, 1.1f - dist2 / 5f);
			}
		}
		else
		{
			sprenShadow_2.color = new Color(1f, 1f, 1f, 0f);
		}
		RaycastHit2D hit3 = Physics2D.Raycast(trRayStart_3.position, Vector2.down, 5f, layerM);
		if (hit3.collider != null)
		{
			if (hit3.collider.gameObject.layer == 8 || hit3.collider.gameObject.layer == 11)
			{
				trShadow_3.position = hit3.point;
			}
			float dist3 = Vector2.Distance(trRayStart_3.position, trShadow_3.position);
			if (dist3 < 5f)
			{
				sprenShadow_3.color = new Color(1f, 1f, 1f, 1.1f - dist3 / 5f);
			}
		}
		else
		{
			sprenShadow_3.color = new Color(1f, 1f, 1f, 0f);
		}
		RaycastHit2D hit4 = Physics2D.Raycast(trRayStart_4.position, Vector2.down, 5f, layerM);
		if (hit4.collider != null)
		{
			if (hit4.collider.gameObject.layer == 8 || hit4.collider.gameObject.layer == 11)
			{
				trShadow_4.position = hit4.point;
			}
			float dist4 = Vector2.Distance(trRayStart_4.position, trShadow_4.position);
			if (dist4 < 5f)
			{
				sprenShadow_4.color = new Color(1f, 1f, 1f, 1.1f - dist4 / 5f);
			}
		}
		else
		{
			sprenShadow_4.color = new Color(1f, 1f, 1f, 0f);
		}
		for (int i = 0; i < tire.Length; i++)
		{
			tire[i].localPosition = wheel[i].localPosition;
		}
		animTire1.SetFloat("rot", rbWheel1.angularVelocity * animrotmult);
		animTire1a.SetFloat("rot", rbWheel1.angularVelocity * animrotmult);
		animTire2.SetFloat("rot", rbWheel2.angularVelocity * animrotmult);
		animTire3.SetFloat("rot", rbWheel3.angularVelocity * animrotmult);
		animTire3a.SetFloat("rot", rbWheel3.angularVelocity * animrotmult);
		animTire4.SetFloat("rot", rbWheel4.angularVelocity * animrotmult);
		// The cooldown runs even when nobody drives; canNitro turns true on the first frame that
		// finds tmrNitro at or below zero.
		if (!canNitro)
		{
			if (tmrNitro > 0f)
			{
				tmrNitro -= Time.deltaTime;
			}
			else
			{
				canNitro = true;
			}
		}
		if (on)
		{
			if (Input.GetButtonDown("CamDist"))
			{
				scrCam.ChangeCamDist();
			}
			// With multchangespeed 2, mult goes from 0 to 1 in half a second of holding the stick.
			mult = Mathf.MoveTowards(mult, Input.GetAxis("Horizontal"), multchangespeed * Time.deltaTime);
			// Pushing against the current direction snaps mult to zero and plays the brake sound,
			// so reversing builds up again from zero.
			if (mult > 0f && Input.GetAxis("Horizontal") < 0f)
			{
				mult = 0f;
				if (!sorBrake.isPlaying)
				{
					sorBrake.Play();
				}
			}
			if (mult < 0f && Input.GetAxis("Horizontal") > 0f)
			{
				mult = 0f;
				if (!sorBrake.isPlaying)
				{
					sorBrake.Play();
				}
			}
			// With "Run" held and the stick pushed the motors get double mult, and the pitch rises by
			// 0.45 per unit of mult instead of 0.35; at full mult pitch is 1.45 against 1.35.
			if (Input.GetButton("Run"))
			{
				if (Input.GetAxis("Horizontal") > 0f)
				{
					if (mult < 0f)
					{
						mult *= -1f;
					}
					else
					{
						VezdehodMoving(mult * 2f);
					}
				}
				if (Input.GetAxis("Horizontal") < 0f)
				{
					if (mult > 0f)
					{
						mult *= -1f;
					}
					else
					{
						VezdehodMoving(mult * 2f);
					}
				}
				if (Input.GetAxis("Horizontal") == 0f)
				{
					VezdehodMoving(mult);
				}
				sorMotor.pitch = 1f + Mathf.Abs(mult) * 0.45f;
			}
			else
			{
				VezdehodMoving(mult);
				sorMotor.pitch = 1f + Mathf.Abs(mult) * 0.35f;
			}
			if (Input.GetButtonDown("Action"))
			{
				StopWorking();
			}
			// The push is in the body's own frame, forward along the sign of mult with zero
			// counting as forward, then nitro locks for 2 seconds.
			if (haveNitro && Input.GetButtonDown("Jump") && canNitro)
			{
				if (mult < 0f)
				{
					rb.AddRelativeForce(new Vector2(-nitroForce * 10000f, nitroForce * 700f));
				}
				else
				{
					rb.AddRelativeForce(new Vector2(nitroForce * 10000f, nitroForce * 700f));
				}
				canNitro = false;
				tmrNitro = 2f;
				sor.PlayOneShot(sndNitro);
				psNitro.Play();
			}
		}
		// Past critAngle the torque opposes the tilt, e.g. rotation 40 with torgMult 2 gives
		// -80000.
		rbRotation = rb.rotation;
		if (rbRotation > critAngle || rbRotation < -critAngle)
		{
			rb.AddTorque(-rbRotation * 1000f * torgMult);
		}
		rbspeedX = rb.velocity.magnitude;
	}

	/// <summary>
	/// Gives all four joints the same speed, e.g. wheelForce 500 and mult 0.5 give -250;
	/// JointMotor2D is a struct, so each is copied, edited and assigned back.
	/// </summary>
	public void VezdehodMoving(float mult)
	{
		JointMotor2D motor = wj1.motor;
		motor.motorSpeed = -wheelForce * mult;
		wj1.motor = motor;
		JointMotor2D motor2 = wj2.motor;
		motor2.motorSpeed = -wheelForce * mult;
		wj2.motor = motor2;
		JointMotor2D motor3 = wj3.motor;
		motor3.motorSpeed = -wheelForce * mult;
		wj3.motor = motor3;
		JointMotor2D motor4 = wj4.motor;
		motor4.motorSpeed = -wheelForce * mult;
		wj4.motor = motor4;
	}

	/// <summary>
	/// Puts the walking hero at outPos, applies the outside camera values with damping 0.7 and sets
	/// every motor to zero speed.
	/// </summary>
	public void StopWorking()
	{
		on = false;
		goHero.transform.position = outPos.position;
		goHero.SetActive(true);
		goHeroIn.SetActive(false);
		psSmoke.Stop();
		scrCam.SetParametresTraktorHelicFarNear(outNear, outFar);
		scrCam.damping = 0.7f;
		mult = 0f;
		VezdehodMoving(mult);
		sorMotor.Stop();
		sor.PlayOneShot(sndMotStop);
	}

	/// <summary>
	/// Only hands input to Update by setting on, aims the camera at camTarget with damping 0.35 and
	/// starts the engine sound and smoke.
	/// </summary>
	public void StartWorking()
	{
		on = true;
		scrCam.target = camTarget;
		scrCam.SetParametresTraktorHelicFarNear(inNear, inFar);
		scrCam.damping = 0.35f;
		goHero.SetActive(false);
		goHeroIn.SetActive(true);
		psSmoke.Play();
		sorMotor.Play();
		sor.PlayOneShot(sndMotStart);
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.tag == "hand")
		{
			StartWorking();
		}
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		// Plays the impact sound for hits on layer 8 when the last measured speed exceeds 12.
		if (collision.gameObject.layer == 8 && Mathf.Abs(rbspeedX) > 12f)
		{
			sor.PlayOneShot(sndCollis);
			Debug.Log(" CHPOK");
		}
	}

	private void MoveUpdate()
	{
	}
}
