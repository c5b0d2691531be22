/*
 * Runs a breakable or locked box that releases jumpedOutObject when opened. OnEnable resets it
 * from the inspector fields, so a pooled or re-enabled box starts closed again. An unlocked box
 * opens after `live` collisions tagged "ham", and a radial fill shows the progress. A locked box
 * opens on a "hand" touch once Hero.instance.keys[keyNum] is set. A "hand" touch that cannot open
 * the box shows a hint cloud, which Update hides after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GearBox : MonoBehaviour
{
	public bool _locked;
	bool locked;
	public GameObject goLocked;
	public GameObject goUnlocked;
	public GameObject cloud;
	public int keyNum;
	public int live;
	int _live;
	public GameObject jumpedOutObject;
	public Transform jObjTerget;
	public bool getted;
	public Animator anim;
	public ParticleSystem ps;
	public Image imgRoundHam;
	public GameObject canvazHam;
	public SpriteRenderer sprenCloud;
	public Sprite sprHam;
	public Sprite sprKey;
	public AudioSource sor;
	public AudioClip boxfall;
	public AudioClip opening;
	public AudioClip trktrk;
	bool cloudOn;
	float timer;

	public void Awake()
	{
		
	}

	public void OnEnable()
	{
		// Works on a copy so that each enable starts from the inspector value in _locked.
		locked = _locked;

		cloudOn = false;
		cloud.SetActive(false);

		if (locked)
		{
			goLocked.SetActive(true);
			goUnlocked.SetActive(false);
			sprenCloud.sprite = sprKey;
		}
		else
		{
			goLocked.SetActive(false);
			goUnlocked.SetActive(false);
			sprenCloud.sprite = sprHam;

		}
		anim.SetBool("locked", locked);
		anim.SetBool("done", false);
		// Counts the remaining hits down from `live` on every enable.
		_live = live;
		imgRoundHam.fillAmount = 0;
		canvazHam.SetActive(false);
		getted = false;

		if(jumpedOutObject != null)
		{
			// Moves the prize back under the box at jObjTerget's local position and hides it until
			// JumpingGameObject shows it again.
			jumpedOutObject.transform.SetParent(transform);
			jumpedOutObject.transform.localPosition = jObjTerget.localPosition;
			jumpedOutObject.SetActive(false);
		}
	}

	private void Update()
	{
		// Counts down the hint cloud set by a failed "hand" touch.
		if(cloudOn)
		{
			if (timer <= 0)
			{
				cloud.SetActive(false);
				cloudOn = false;

			}
			else
			{
				timer -= Time.deltaTime;
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.tag == "ham" )
		{
			// Once the box is open, further "ham" hits only play particles and sounds.
			if (!getted)
			{
				if (!locked)
				{
					_live--;
					if (_live <= 0)
					{
						#region Option1
						anim.SetBool("done", true);
						JumpingGameObject();
						canvazHam.SetActive(false);
						sor.PlayOneShot(opening);
						getted = true;
						#endregion
					}
					else
					{
						ps.Play();
						// The progress canvas and the hint cloud are never shown together, so the
						// first counted hit hides the cloud.
						if (!canvazHam.activeInHierarchy)
						{
							canvazHam.SetActive(true);
							cloudOn = false;
							cloud.SetActive(false);
						}
						// With live = 4, the first hit leaves _live = 3, so the fill is (4 - 3) /
						// 4 = 0.25. The fourth hit opens the box through the branch above and
						// never reaches this line.
						imgRoundHam.fillAmount = (float)(live - _live) / (float)live;
						sor.PlayOneShot(boxfall);
					}
				}
				else
				{
					sor.PlayOneShot(boxfall);
				}
			}
			else
			{
				ps.Play();
			}
			sor.PlayOneShot(boxfall,0.5f);
			anim.SetTrigger("strike");
			sor.Play();
		}
		if(collision.tag == "hand" && !getted)
		{
			if (locked)
			{
				if (Hero.instance.keys[keyNum])
				{
					#region Option1
					anim.SetBool("done", true);
					JumpingGameObject();
					sor.PlayOneShot(opening);
					goLocked.SetActive(false);
					goUnlocked.SetActive(true);

					Hero.instance.GetOFFInterObj(keyNum);
					getted = true;
					#endregion
				}
				else
				{
					sor.PlayOneShot(trktrk);
					// Two seconds of cloud, counted down in Update. A repeated touch restarts the
					// countdown.
					timer = 2;
					if (!canvazHam.activeInHierarchy)
					{
						cloud.SetActive(true);
						cloudOn = true;
					}
				}
			}
			else
			{
				sor.PlayOneShot(trktrk);
				timer = 2;
				if (!canvazHam.activeInHierarchy)
				{
					cloud.SetActive(true);
					cloudOn = true;
				}
			}
		}

	}

	public void JumpingGameObject()
	{
		if (jumpedOutObject != null)
		{
			jumpedOutObject.SetActive(true);
		}
	}
}
