/*
 * Steers a spawned zombie to a park character and reacts to what it touches. Start collects the
 * tagged park characters and picks one at random. It then picks two waypoints by matching the
 * spawn position to six escape markers. Update walks the zombie through the first waypoint, then
 * the second, then toward the chosen character. Trigger callbacks mark waypoints as reached, kill
 * the zombie on bullets and start attacks on characters. The notMove flag, shared by every method,
 * halts walking.
 */
using UnityEngine;

public class zombies_script : MonoBehaviour {
	GameObject[] parkCharacters;					//array for gameobjects with parkCharactes tag
	public Transform firstTarget;							//first stop moveto point fot zombie
	public Transform SecondTarget;							//second stop moveto point fot zombie
	/// <summary>
	/// Once true, Update stops calling walkToTarget and moveFwd. Only walkAnimPlay sets it back to
	/// false.
	/// </summary>
	private bool notMove;
	bool reachedFirstPoint;								//ture/false getting to first point
	bool reachedTOSecondPoint;							//turf/false getting to second point
	int rndNumb;							//random index of the targeted park character
	int hitNumbers;										//to get how many times hit
	public Transform Gate1Pos1;							//three points for zombies to get to trigger
	public Transform Gate1Pos2;
	public Transform Gate1Pos3;
	public Transform Gate2Pos1;
	public Transform Gate2Pos2;
	public Transform Gate2Pos3;
	public GameObject ragdollFatZomb;
	public GameObject ragdollFemaleZomb;
	public GameObject ragdollMaleZomb;
	bool isDead = false;
	public GameObject ragDoll;
	void Start () 
	{
		Time.timeScale = 1;
		// The characters are gathered only once, so characters spawned later are never chosen.
		parkCharacters = GameObject.FindGameObjectsWithTag("parkCharacters");	
		// The integer Random.Range leaves out its upper bound, so with three characters rndNumb is
		// 0, 1 or 2.
		rndNumb = Random.Range(0, parkCharacters.Length);		
		// The spawn position must exactly equal one of the markers. G1 markers lead through the
		// Gate1 waypoints and G2 markers through the Gate2 ones. If none matches, the targets set
		// in the inspector stay.
		if (transform.position == GameObject.Find("escapeG1P1").transform.position)   //initial position if match than assigns proper first/second targets
		{
			firstTarget = GameObject.Find ("Gate1W1").transform;
			SecondTarget = GameObject.Find("Gate1W2").transform;
		}
		else if(transform.position == GameObject.Find("escapeG1P2").transform.position)
		{
			firstTarget = GameObject.Find ("Gate1W1").transform;
			SecondTarget = GameObject.Find("Gate1W2").transform;
		}
		else if(transform.position == GameObject.Find("escapeG1P3").transform.position)
		{
			firstTarget = GameObject.Find ("Gate1W1").transform;
			SecondTarget = GameObject.Find("Gate1W2").transform;
		}
		else if(transform.position == GameObject.Find("escapeG2P1").transform.position)
		{
			firstTarget = GameObject.Find("Gate2W1").transform;
			SecondTarget = GameObject.Find("Gate2W2").transform;
		}
		else if(transform.position == GameObject.Find("escapeG2P2").transform.position)
		{
			firstTarget = GameObject.Find("Gate2W1").transform;
			SecondTarget = GameObject.Find("Gate2W2").transform;
		}
		else if(transform.position == GameObject.Find("escapeG2P3").transform.position)
		{
			firstTarget = GameObject.Find("Gate2W1").transform;
			SecondTarget = GameObject.Find("Gate2W2").transform;
		}
	}
	// Update is called once per frame
	void Update () 
	{		
		if(!notMove)
		{
			walkToTarget();
			moveFwd();
		}
		// This runs every frame, whatever notMove is. Exact equality holds once the parkCharacters
		// trigger has moved the zombie onto its target.
		if(parkCharacters[rndNumb].transform.position == transform.position)
		{
			notMove = true;
			eatingAnim();
		}
	}

	void OnTriggerEnter(Collider collision)
	{
		print("on trigger enter");
		// Waypoints of both gates set the same two flags, so the movement methods never need to
		// know which gate was used.
		if(collision.name == "Gate1W1")
		{
			reachedFirstPoint = true;
		}
		else if(collision.name == "Gate1W2")
		{
			reachedTOSecondPoint = true;
		}
		else if(collision.name == "Gate2W1")
		{
			reachedFirstPoint = true;
		}
		else if(collision.name == "Gate2W2")
		{
			reachedTOSecondPoint = true;
		}
		else if(collision.tag == "Bullet")
		{
			// Only the first bullet that hits a moving zombie raises the kill count. Later bullets
			// just replay the death.
			if(!notMove)
			{
				GUIGameScene.killCount++;
				notMove = true;
				animation.Play("fallToFace",PlayMode.StopAll);
			}
			DestroyGameObject();
		}
		else if(collision.tag == "parkCharacters")
		{
			print("character trigger");
			GUIGameScene.casuality = true;
			notMove = true;
			animation.Play("attack1", PlayMode.StopAll);
			// Moving onto the character makes the Update check true, so eating plays from the next
			// frame on.
			transform.position = collision.transform.position;
			Invoke("eatingAnim", 2.0f);
		}
		else if(collision.tag == "zombie")
		{
			print("else character trigger");
			// Touching another zombie picks the target again, possibly the same index.
			rndNumb = Random.Range (0, parkCharacters.Length);
		}
	}
	void OnCollisionEnter(Collision collision)
	{	
		print("on collision enter");
		// Unlike the trigger path, this counts a kill on every bullet collision.
		if(collision.gameObject.tag == "Bullet")
		{
			GUIGameScene.killCount++;
			notMove = true;
			print("collider death bullet hit");
			animation.Play("fallToFace",PlayMode.StopAll);
			DestroyGameObject();
		}
	}
	
	void walkToTarget()
	{
		// The zombie faces the first waypoint, then the second, then the chosen character.
		if(!reachedFirstPoint)
		{
			transform.LookAt(firstTarget);
		}
		else if(reachedFirstPoint && !reachedTOSecondPoint)
		{
			transform.LookAt(SecondTarget);
		}
		else
		{
			transform.LookAt(parkCharacters[rndNumb].transform);
		}
	}
	void moveFwd()
	{
		// It moves at 8 units per second until the first waypoint, then at 4 while walking.
		if(!reachedFirstPoint)
		{
			transform.Translate(Vector3.forward * Time.deltaTime*8);
		}
		else
		{
			animation.Play("walk",PlayMode.StopAll);
			transform.Translate(Vector3.forward * Time.deltaTime*4);
		}
	}
	void eatingAnim()
	{
		animation.Play("eat2",PlayMode.StopAll);
	}
	void walkAnimPlay()
	{
		notMove = false;
		animation.Play("walk",PlayMode.StopAll);
	}
	void standUpAgain()
	{
			// It picks a new target and stands up. One second later walkAnimPlay clears notMove,
			// so walking starts again.
			rndNumb = Random.Range(0, parkCharacters.Length);
			animation.Play("standUp",PlayMode.StopAll);
			Invoke("walkAnimPlay", 1.0f);
	}
	void DestroyGameObject()
	{
		// The clone name selects the death clip, played at 0.3 speed. Other names keep their
		// current clip.
		if(gameObject.name == "PrefabFatZombie(Clone)")
		{
			animation.Play("fallToFace",PlayMode.StopAll);
			animation["fallToFace"].speed = 0.3f;
		}
		else if(gameObject.name == "PrefabFemaleZombie(Clone)")
		{
			animation.Play("fallBack",PlayMode.StopAll);
			animation["fallBack"].speed = 0.3f;
		}
		else if(gameObject.name == "PrefabMaleZombie(Clone)")
		{
			animation.Play("fallBack",PlayMode.StopAll);
			animation["fallBack"].speed = 0.3f;
		}

		// Turning the collider off ends further trigger and collision callbacks for this zombie.
		rigidbody.collider.enabled = false;
		isDead = true;
	}
}
