/*
 * Moves a character along a rising spiral path built in Awake, with a child player object that
 * runs in one of three lanes, jumps under gravity onto a raycast floor and attacks. Each Update
 * runs FindFloorAndRotation to place and turn the character on the path, then DetectKeysAndMove to
 * advance along the path and read mouse, touch and keys, then Player to ease toward the chosen
 * lane, then inkState to tween three ink objects. jumpState and the ink flags are static, so they
 * are shared by every instance and can be read or set from other classes.
 */
using UnityEngine;

public class AI_Level02test : MonoBehaviour
{
	
	
	/// <summary>
	/// 1 while airborne: set by jump and reset to 0 on landing. Jumps are only accepted at 0.
	/// </summary>
	public static uint jumpState = 0;
	public Transform cameraLookAt;
	public GameObject camera;
	public Transform cposition;
	Vector3[] path;
	/// <summary>
	/// Only the fractional part is used as the path percent, so the value wraps around the path. A
	/// start of 5 gives percent 0.
	/// </summary>
	float pathPosition = 5;
	public GameObject pathDummy;
	public int balancePoint;
	public float gravity = 2.8f;
	public float jumpForce = 0.85f;
	public float percentage;
	public float speed;
	Direction characterDirection = Direction.Forward;
	public enum Direction { Forward, Reverse }
	float lookAheadAmount = 0.001f;
	float pathPercent;
	/// <summary>
	/// Subtracted from the player's y each frame, so positive values fall and negative values rise.
	/// </summary>
	float ySpeed = 0;
	private Vector3 floorPosition;
	public GameObject player;
	RaycastHit hit;

	public Transform character;
	public Transform girlPosition;
	private Vector3 coordinateOnPath;
	private Vector3 lookTarget;

	
	
	
	void Awake()
	{
		// Each point takes the dummy's current position, then the dummy is raised 2 units and
		// turned 30 degrees about the world Y axis. This builds a helix with 12 points per turn,
		// and the dummy stays moved afterward. For example, balancePoint 3 gives heights y, y+2
		// and y+4 at 30 degree steps.
		path = new Vector3[balancePoint];
		
		for (int i = 0; i < balancePoint; i++)
		{
			path[i] = pathDummy.transform.position;
			pathDummy.transform.position = new Vector3(pathDummy.transform.position.x,
			                                           pathDummy.transform.position.y + 2,
			                                           pathDummy.transform.position.z);
			
			pathDummy.transform.RotateAround(Vector3.zero, Vector3.up, -30);
		}
	}
	
	void Start()
	{
		Application.targetFrameRate = 30;
	}
	
	void OnDrawGizmos()
	{
		iTween.DrawPathGizmos(path, Color.red);
	}
	
	void Update()
	{
		FindFloorAndRotation();
		DetectKeysAndMove();
		Player();
		inkState();
	}
	void LateUpdate()
	{


	}
	void jump()
	{
		// A negative ySpeed lifts the player, and gravity then raises ySpeed each frame until the
		// player falls. From rest, 0.85 becomes -0.85; at 30 fps, 2.8 gravity adds about 0.093 per
		// frame, so the rise lasts about 9 frames.
		ySpeed -= jumpForce;
		player.animation.CrossFade("Jump", 0.05f);
		player.animation.CrossFadeQueued("Run", 0.05f);
		jumpState = 1;
	}

	/// <summary>
	/// Lane index from 1 to 3, starting in the middle. Player maps it to local x -4.4, 1.6 or 7.6.
	/// </summary>
	int state = 2;
	bool touchBegan;
	/// <summary>
	/// Drag vector from the last mouse press to its release. It is cleared to zero once a swipe
	/// uses it.
	/// </summary>
	private Vector2 gestrue;
	private float dx;
	private float dx2;
	private float dy;
	private float dy2;

	public GameObject[] inks;
	public static bool inkState1 = false;
	public static bool inkState2 = false;
	public static bool inkState3 = false;
	public GameObject crabfighter;

	void DetectKeysAndMove()
	{
		characterDirection = Direction.Forward;
		/***走圖***/
		if (!AI_GUIpauseMenu.isPause)
		{
			// While paused, pathPosition is held and the character stops on the path.
			pathPosition += Time.deltaTime * speed;
		}
		else
		{
			pathPosition = pathPosition;
		}
		
		/***動畫***/
		if (Application.platform != RuntimePlatform.Android &&
		    Application.platform != RuntimePlatform.IPhonePlayer &&
		    Input.GetMouseButtonUp(0) && jumpState == 0)
		{
			 // On desktop, a mouse release that moved under 5 pixels on each axis from its press is
			 // a click and triggers an attack rather than a swipe.
			 if( Mathf.Abs(Input.mousePosition.x - dx) < 5 && Mathf.Abs(Input.mousePosition.y - dy) < 5)
			{
				player.animation.CrossFade("Attack_S", 0.001f);
				player.animation.CrossFadeQueued("Run", 0.001f);
				if (player.animation.IsPlaying("Attack_S"))
				{
					crabfighter.SetActive(true);
				}
				
			}
		}
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					// On touch devices a new touch sets touchBegan, which blocks lane swipes for
					// that frame.
					touchBegan = true;
					player.animation.CrossFade("Attack_S", 0.001f);
					player.animation.CrossFadeQueued("Run", 0.001f);
					if (player.animation.IsPlaying("Attack_S"))
					{
						crabfighter.SetActive(true);
					}
				}
				else
				{
					touchBegan = false;
				}
			}
			else
			{
				touchBegan = false;
			}
		}
		
		

		// The press position stored here is what the click test and the release gesture above and
		// below measure from.
		if (Input.GetMouseButtonDown(0))
		{
			dx = Input.mousePosition.x;
			dy = Input.mousePosition.y;
		}
		if (Input.GetMouseButtonUp(0))
		{
			dx2 = Input.mousePosition.x;
			dy2 = Input.mousePosition.y;
			gestrue.x = dx2 - dx;
			gestrue.y = dy2 - dy;
		}



		// A horizontal drag longer than 120 pixels that outweighs its vertical part changes lane,
		// clamped to 1..3. For example, (-150, 40) moves state from 2 to 1.
		if (gestrue.x < -120 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x) && !touchBegan)
		{
			player.animation.CrossFade("TurnL", 0.08f);
			if (state > 1) state--;

			player.animation.CrossFadeQueued("Run", 0.2f);
			
			gestrue = new Vector2(0, 0);
		}
		if (gestrue.x > 120 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x) && !touchBegan)
		{
			player.animation.CrossFade("TurnR", 0.08f);
			if (state < 3) state++;


			player.animation.CrossFadeQueued("Run", 0.2f);

			gestrue = new Vector2(0, 0);
		}
		
		// Downward swipes are discarded so they cannot linger and trigger later.
		if (gestrue.y < -120)
		{
			gestrue = new Vector2(0, 0);
		}
		
		// An upward swipe jumps only when grounded and when its vertical part dominates.
		if (gestrue.y > 120 && jumpState == 0 &&
			Mathf.Abs(gestrue.y) > Mathf.Abs(gestrue.x))
		{
			jump();
			gestrue = new Vector2(0, 0);
		}


		if (Input.GetKeyDown(KeyCode.W) && jumpState == 0)
		{
			jump();
		}
		// Each Z press moves 3% further along the path.
		if (Input.GetKeyDown(KeyCode.Z))
		{
			pathPosition += 0.03f;
			
		}


		if (Input.GetKeyDown(KeyCode.S))
		{
			player.animation.CrossFade("Attack", 0.05f);
			player.animation.CrossFadeQueued("Run", 0.05f);
			if (player.animation.IsPlaying("Attack"))
			{
				crabfighter.SetActive(true);
			}

		}
		if (Input.GetMouseButtonUp(1))
		{
			player.animation.CrossFade("Attack_S", 0.001f);
			player.animation.CrossFadeQueued("Run", 0.001f);
			if (player.animation.IsPlaying("Attack_S"))
			{
				crabfighter.SetActive(true);
			}
		}

		
		/***左轉/右轉***/
		if (Input.GetKeyDown("left"))
		{
			player.animation.CrossFade("TurnL", 0.08f);
			// The arrow keys also deactivate crabfighter; A and D below do not.
			crabfighter.SetActive(false);
			if (state > 1) state--;
			player.animation.CrossFadeQueued("Run", 0.2f);
		}
		
		if (Input.GetKeyDown("right"))
		{
			player.animation.CrossFade("TurnR", 0.08f);
			crabfighter.SetActive(false);
			if (state < 3) state++;
			player.animation.CrossFadeQueued("Run", 0.2f);
		}
		
		if (Input.GetKeyDown(KeyCode.A))
		{
			player.animation.CrossFade("TurnL", 0.08f);
			if (state > 1) state--;
			player.animation.CrossFadeQueued("Run", 0.2f);
		}
		
		if (Input.GetKeyDown(KeyCode.D))
		{
			player.animation.CrossFade("TurnR", 0.08f);
			if (state < 3) state++;
			player.animation.CrossFadeQueued("Run", 0.2f);
		}
		
		

		/***地板面***/
		if (Physics.Raycast(new Vector3(player.transform.position.x,
		                                player.transform.position
		                                    .y + 2, player.transform.position
		                                    .z),
		                    -Vector3.up, out hit, 50, 1 << 11))
		{
			// The ray starts 2 units above the player, reaches 50 units down and only hits layer
			// 11. With no hit, the previous floor height is kept.
			floorPosition = hit.point;
		}
		// Gravity is integrated before the move so a fresh jump still rises on its first frame.
		ySpeed += gravity * Time.deltaTime;
		player.transform.position = new Vector3(player.transform.position.x,
		                                        player.transform.position.y - ySpeed,
		                                        player.transform.position.z);
		
		// Below the floor counts as landed: snap to the floor, stop vertical speed and allow
		// jumping again.
		if (player.transform.position.y < floorPosition.y)
		{
			ySpeed = 0.0F;
			jumpState = 0;
			player.transform.position = new Vector3(player.transform.position.x,
			                                        floorPosition.y,
			                                        player.transform.position.z);
		}
		
		// girlPosition is kept at the floor height found this frame.
		girlPosition.position = new Vector3(girlPosition.position.x,
		                                    floorPosition.y,
		                                    girlPosition.position.z);
	}


	void FindFloorAndRotation()
	{
		// For example, pathPosition 5.37 gives 0.37.
		pathPercent = pathPosition % 1f;
		coordinateOnPath = iTween.PointOnPath(path, pathPercent);
		


		// Near either end, the look-ahead point would fall outside 0..1, so the facing from the
		// last valid frame is kept.
		if (pathPercent - lookAheadAmount >= 0f && pathPercent + lookAheadAmount <= 1f)
		{
			if (characterDirection == Direction.Forward)
			{
				lookTarget = iTween.PointOnPath(path, pathPercent + lookAheadAmount);
			}
			else
			{
				lookTarget = iTween.PointOnPath(path, pathPercent - lookAheadAmount);
			}
			
			character.LookAt(lookTarget);
			
			// Pitch and roll are cleared so the character only turns about Y on climbing parts of
			// the path.
			character.eulerAngles = new Vector3(0, character.eulerAngles.y, 0);
		}
		
		// The path sets X and Z only; the character keeps its own height, and the player's jump and
		// floor logic move the player within it.
		character.position = new Vector3(coordinateOnPath.x, character.position.y, coordinateOnPath.z);
		
	}

	void Player()
	{
		switch (state)
		{
			case 1:
				// A Lerp factor of deltaTime * 10 covers about a third of the remaining distance
				// per frame at 30 fps. y is kept so jumping is unaffected.
				player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,new Vector3 (-4.4f, player.transform.localPosition.y, 0.0f), Time.deltaTime * 10);
				break;
			case 2:
				player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,new Vector3 (1.6f, player.transform.localPosition.y, 0.0f), Time.deltaTime * 10);
				break;
			case 3:
				player.transform.localPosition = Vector3.Lerp(player.transform.localPosition,new Vector3 (7.6f, player.transform.localPosition.y, 0.0f), Time.deltaTime * 10);
                break;
		}
	}
	/// <summary>
	/// 紙船關卡筆放桌邊
	/// </summary>
	void inkState()
	{
		// Every frame re-targets each of the three inks to one of two local positions chosen by
		// its static flag. inks needs at least three elements.
		if (!inkState1)
		{
			iTween.MoveUpdate(inks[0], iTween.Hash("x", 1.1f, "y", 1.7f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}
		else
		{
			iTween.MoveUpdate(inks[0], iTween.Hash("x", 0.05f, "y", 0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}

		if (!inkState2)
		{
			iTween.MoveUpdate(inks[1], iTween.Hash("x", 2.2f, "y", -1.6f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}
		else
		{
			iTween.MoveUpdate(inks[1], iTween.Hash("x", 0.8f, "y", -0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}

		if (!inkState3)
		{
			iTween.MoveUpdate(inks[2], iTween.Hash("x", -2.5f, "y", .17f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}
		else
		{
			iTween.MoveUpdate(inks[2], iTween.Hash("x", -0.95f, "y", -0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
		}
	}
}
