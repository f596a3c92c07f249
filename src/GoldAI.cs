/*
 * Moves a spawned coin with a hand-rolled physics step instead of a rigidbody. Each FixedUpdate
 * spins it, applies gravity, flips horizontal direction at a nearby wall and stops upward motion
 * under a ceiling. On landing it bleeds off horizontal speed until it rests and only spins.
 * SampleHeight supplies every contact test by short raycasts against the Map layer, and reset
 * reseeds direction and speed whenever the object is enabled or disabled.
 */
using UnityEngine;

public class GoldAI : MonoBehaviour {

	public float moveXSpeedMin = 1f;
	public float moveXSpeedMax = 4f;
	public float moveYSpeed = 10f;
	//move
	public float mocali = 10f;
	public float gravity = 20f;
	public float rotateSpeed = 100f;
	
	/// <summary>
	/// x holds speed magnitude only; move takes its sign from dir.
	/// </summary>
	private Vector3 velocity = Vector3.zero;
	
	private int dir;
	
	private float moveXSpeed;
	
	private int groundLaskLayer;
	
	/// <summary>
	/// Caps vertical speed both ways, so a long fall never exceeds 20 units a second.
	/// </summary>
	private float maxSpeed = 20;
	
	private pet3CollectGold m_pet3CollectGold;
	private Ray ray;
	
	private bool isActivation = true;
	
	public bool isEnable;

	public void OnDrawGizmos()
	{
		// Running the four probes in the editor makes their Debug.DrawLine lines visible for hits
		// beyond 0.8.
		SampleHeight(transform.position, Vector3.up);
		SampleHeight(transform.position, Vector3.down);
		SampleHeight(transform.position, Vector3.left);
		SampleHeight(transform.position, Vector3.right);
	}
	public void Awake()
	{
		// Integer Random.Range excludes 100, so 0 to 49 picks left and 50 to 99 right, an even
		// split.
		dir = Random.Range(0, 100) < 50 ? -1 : 1;
		moveXSpeed = Random.Range(moveXSpeedMin, moveXSpeedMax);
		
		velocity.x = moveXSpeed;
		velocity.y = moveYSpeed;
		
		m_pet3CollectGold = GetComponent<pet3CollectGold>();

		groundLaskLayer = LayerMask.GetMask("Map");
	}
	
	private void OnEnable()
	{
		// Resetting on both enable and disable means a coin enabled again starts a fresh throw.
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
		
		if (m_pet3CollectGold)
		{
			m_pet3CollectGold.isFly = false;
		}

		isEnable = true;
	}
	private void FixedUpdate()
	{
		if (!isEnable) {
			return;
		}

		if(!isActivation)
		{
			//只做旋转
			transform.Rotate(0f, 0f, Time.deltaTime * rotateSpeed);
			return;
		}

		transform.Rotate(0f, 0f,  Time.deltaTime * rotateSpeed * 3f);
		
		velocity.y -= gravity * Time.deltaTime;
	
		// The left wall is checked first, so with walls on both sides the coin heads right.
		if (SampleHeight (gameObject.transform.position, Vector3.left) == 2) {
			dir = 1;
		} else if (SampleHeight (gameObject.transform.position, Vector3.right) == 3) {
			dir = -1;
		}

		if (SampleHeight (gameObject.transform.position, Vector3.up) == 0) {
			velocity.y = 0;
		}
		
		bool landing = false;
		if (velocity.y <= 0)
		{
			// Landing is probed one tenth of this step's fall below the current position; e.g. vy
			// -10 with dt 0.02 looks 0.02 units lower.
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
			// Friction only lowers a positive x; once it reaches zero or below, the coin stops and
			// switches to spin-only mode. E.g. x 1 with mocali 10 and dt 0.02 loses 0.2 a step and
			// rests after about five landed steps.
			if(velocity.x > 0)
			{
				velocity.x -= mocali * Time.deltaTime;
			}
			else
			{
				isActivation = false;
				velocity.x = 0;
			}
			// Keeps vy slightly negative while grounded, so the landing probe runs again next
			// step.
			velocity.y = -gravity * Time.deltaTime;
		}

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
		// dir 1 forces x positive and -1 negates it; any other dir leaves x as it is.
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
		// The ray starts 0.3 out along the probe direction and counts only hits within 0.8 of that
		// start, so a surface counts up to about 1.1 from the point; other directions get no
		// offset.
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

		// -1 means no contact within range, or a direction other than the four axes.
		return -1;
	}
}
