/*
 * A thrown coin that scores on pickup. Awake names it after its score and tags it Scene_AddScore.
 * FixedUpdate moves it under gravity, with wall, ceiling and floor probes from SampleHeight, until
 * it rests; it then either spins or is held upright, chosen by isRotation. Touching the player
 * updates the icon UI, adds one gold and the score, spawns a pickup effect and destroys the coin.
 */
using UnityEngine;

public class GoldAI2 : MonoBehaviour {
	public int score = 50;
	public float moveXSpeedMin = 1f;
	public float moveXSpeedMax = 4f;
	public float moveYSpeed = 10f;
	//move
	public float mocali = 10f;
	public float gravity = 20f;
	public float rotateSpeed = 100f;

	/// <summary>
	/// x is a magnitude; dir decides its sign when moving.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	private int dir;
	
	private float moveXSpeed;

	private int groundLaskLayer;

	private float maxSpeed = 20;

	private Ray ray;

	private bool isActivation = true;

	public bool isRotation = true;

	/// <summary>
	/// Cached in Awake, so the player controller must exist before this coin wakes.
	/// </summary>
	private MyBear player;

	public void OnDrawGizmos()
	{
		SampleHeight(transform.position, Vector3.up);
		SampleHeight(transform.position, Vector3.down);
		SampleHeight(transform.position, Vector3.left);
		SampleHeight(transform.position, Vector3.right);
	}
	public void Awake()
	{
		// Integer Random.Range excludes 100, giving an even left or right split.
		dir = Random.Range(0, 100) < 50 ? -1 : 1;
		moveXSpeed = Random.Range(moveXSpeedMin, moveXSpeedMax);
		
		velocity.x = moveXSpeed;
		velocity.y = moveYSpeed;

		player = BearMainController.s_bearMainController.GameingControllerMemory.PlayerControllerMemory;
		groundLaskLayer = LayerMask.GetMask("Map");

		// E.g. score 50 gives the name Gold_50.
		name = "Gold_" + score;

		tag = "Scene_AddScore";
	}

	private void OnEnable()
	{
		// Reset on enable and disable so a re-enabled coin starts a new throw.
		reset();
	}
	private void OnDisable()
	{
		reset();
	}

	public void reset()
	{
		isActivation = true;
		dir = Random.Range(0, 100) < 50 ? -1 : 1;
		moveXSpeed = Random.Range(moveXSpeedMin, moveXSpeedMax);

		velocity.x = moveXSpeed;
		velocity.y = moveYSpeed;
	}

	private void FixedUpdate()
	{
		if(!isActivation)
		{
			//只做旋转
			if(isRotation)
			{
				transform.Rotate(0f, 0f, Time.deltaTime * rotateSpeed);
			}
			else
			{
				// With isRotation off, the resting coin is snapped back to zero rotation every
				// step.
				transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
			return;
		}

		transform.Rotate(0f, 0f,  Time.deltaTime * rotateSpeed * 3f);
		
		velocity.y -= gravity * Time.deltaTime;
		
		// The left wall wins when both sides are blocked.
		if (SampleHeight (gameObject.transform.position, Vector3.left) == 2) {
			dir = 1;
		} else if (SampleHeight (gameObject.transform.position, Vector3.right) == 3) {
			dir = -1;
		}
		
		// A ceiling within reach cancels upward speed, so gravity pulls the coin down from there.
		if (SampleHeight (gameObject.transform.position, Vector3.up) == 0) {
			velocity.y = 0;
		}
		
		bool landing = false;
		// Only a falling or still coin probes for floor, one tenth of this step's fall below it;
		// e.g. vy -20 with dt 0.02 looks 0.04 lower.
		if (velocity.y <= 0)
		{
			int cur = 10;
			while(cur-- > 0)
			{
				if(SampleHeight(gameObject.transform.position + Vector3.up * velocity.y / 10 * Time.deltaTime, Vector3.down) == 1)
				{
					landing = true;
					break;
				}
			}
		}
		
		if (landing) {
			if(velocity.x > 0)
			{
				// E.g. vx 3 with mocali 10 and dt 0.02 drops 0.2 per grounded step, so the coin
				// stops after about 15 such steps and turns spin-only.
				velocity.x -= mocali * Time.deltaTime;
			}
			else
			{
				isActivation = false;
				velocity.x = 0;
			}
			// Holds a small negative vy on the ground so the floor probe runs again next step.
			velocity.y = -gravity * Time.deltaTime;
		}
		
		// Clamps vy to plus or minus 20, so a long fall gains no more speed.
		if (Mathf.Abs(velocity.y) >= maxSpeed)
		{
			if(velocity.y > 0)
			{
				velocity.y = maxSpeed;
			}
			else
			{
				velocity.y = -maxSpeed;
			}
		}
		
		
		move(velocity * Time.deltaTime);
	}

	private void move(Vector3 vector)
	{
		// dir 1 forces x positive and -1 flips it.
		if(dir == -1)
		{
			vector.x = -vector.x;
		}
		else if(dir == 1)
		{
			vector.x = Mathf.Abs(vector.x);
		}
		
		transform.position += vector;
		
	}
	
	/// <param name="dir">Dir.</param>
	/// <returns>0 up 1 down 2 left 3 right</returns>
	public int SampleHeight(Vector3 point, Vector3 dir)
	{

		// The ray starts 0.3 out along the probe direction and counts hits within 0.8 of that
		// start; any other direction gets no offset and yields -1.
		Vector3 p = point;
		
		if(dir == Vector3.down)
		{
			p.y -= 0.3f;
		}
		else if(dir == Vector3.left)
		{
			p.x -= 0.3f;
		}
		else if(dir == Vector3.right)
		{
			p.x += 0.3f;
		}
		else if(dir == Vector3.up)
		{
			p.y += 0.3f;
		}
		
		ray.origin = p;
		
		ray.direction = dir;
		
		
		RaycastHit h;
		
		if (Physics.Raycast(ray, out h, 3, groundLaskLayer)) {
			if (dir == Vector3.up) {
				if(h.distance <= 0.8f)
				{
					return 0;
				}
			} else if (dir == Vector3.down) {
				if(h.distance <= 0.8f)
				{
					return 1;
				}
			} else if (dir == Vector3.left) {
				if(h.distance <= 0.8f)
				{
					return 2;
				}
			}
			else if (dir == Vector3.right) {
				if(h.distance <= 0.8f)
				{
					return 3;
				}
			}
			
			
			
			Debug.DrawLine(p, h.point);
		}
		
		return -1;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player")) {
			BearMainController.s_bearMainController.GameingControllerMemory.GameingProcessMemory.m_gameingUIControllerMemory.UpdateIconInfo();
			
			// Gold and score are updated before Destroy, which only takes effect at the end of the
			// frame.
			player.gameCache.AddGold();
			player.gameCache.UpdateScore(score);
			
			GameObject effect = BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.SpawnGameObjectByName("chijingbi2");
			
			effect.transform.position = transform.position;
			// Unparented so the effect stays where the coin was.
			effect.transform.parent = null;
			
			Destroy(gameObject);
		}
	}
}
