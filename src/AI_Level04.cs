/*
 * Runs one level of a lane-based runner. Start resamples an iTween path into points spaced evenly
 * by length, builds a row of marker objects on it, spawns notes and crabs from a CSV chart at
 * those markers, and schedules the intro cut scene and the game start. Once gstart is set, each
 * Update advances pathPosition, turns swipes, taps and keys into lane changes, jumps and attacks,
 * applies gravity against a raycast floor, places the character on the path and writes the shared
 * AI_ScoreSystem statics. A repeating check hides far objects, and raising the static ending flag
 * plays a camera exit and stops gameplay.
 */
using UnityEngine;
public class AI_Level04 : MonoBehaviour
{

    public enum Direction
    {
        Forward,
        Reverse
    }


    public Material Sky;
    /// <summary>
    /// Bit mask that selects only physics layer 11, so the floor raycast in DetectKeysAndMove
    /// ignores every other layer.
    /// </summary>
    int layerMask = 1 << 11;

    public string m_PathName = string.Empty;
    private bool gstart = false;
    private bool pauseState = false;
    public GameObject cutSceneObj;
    public GameObject loading;
    public int bpm = 0;
    public Vector3[] m_Waypoints;
    /// <summary>
    /// Filled in Start with balancePoint points spaced about equally by path length; every path
    /// lookup for the character and the note markers uses this array, not m_Waypoints.
    /// </summary>
    public Vector3[] m_UniLenPath;
    private Vector3[] m_CurrentPath;
    private Vector3[] endPath;
    public float m_Speed = 0;
    private float m_PathLen;
    public int balancePoint;
    public GameObject camera;
    float ymove = 0;
    bool moving = false;
    float pathPercent;
    public float percentage;
    Direction characterDirection;
    /// <summary>
    /// Only the fractional part is used as the path fraction, so starting at 5 means starting at
    /// fraction 0, and the character wraps back to the start each time this passes a whole number.
    /// </summary>
    float pathPosition = 5f;
    public float gravity = 2.8f;  //重力加速度
    public float jumpForce = 0.85f;    //跳躍推進力
    /// <summary>
    /// Positive values move the player down, because each frame y drops by ySpeed * deltaTime; a
    /// jump makes it negative.
    /// </summary>
    float ySpeed = 0;         //垂直速度
    /// <summary>
    /// Last point hit by the floor raycast; it keeps its old value on frames where the ray hits
    /// nothing.
    /// </summary>
    Vector3 floorPosition;
    public Transform girlPosition;
    RaycastHit hit;
    public Transform character;
    public GameObject player;
    Vector3 coordinateOnPath;
    float lookAheadAmount = 0.01f;
    private Vector3 lookTarget;
    public GameObject crabfighter;
    Vector2 gestrue;
    float dx;
    float dx2;
    float dy;
    float dy2;
    public TextAsset easycsv;
    public TextAsset csv;
    public GameObject dummy;
    public GameObject notes;
    public GameObject notesdummy;
    public GameObject createnotes;
    public GameObject createnotesLR;
    public GameObject crab;
    GameObject temp;
    public int arrlenth;
    public GameObject temp_dummy;
    /// <summary>
    /// Count of spawned notes and crabs, and also the name given to the next one, so child[i] can
    /// later be found as Notes/i.
    /// </summary>
    int notenumber = 0;
    public static GameObject[] child;

    public float speed = 0.2f;
    /// <summary>
    /// Lane index 1, 2 or 3, which Player() maps to local x -6, 0 and +6; it starts in the centre
    /// lane.
    /// </summary>
    int state = 2;
    public float smooth = 0.1f;
    public string[][] data = new string[600][];
    public GameObject newlife;
    GameObject templife;
    public GameObject lifeMother;
    public GameObject lifeobj;
    public GameObject hurtplane;
    GameObject newplane;
    public GameObject GUICamera;
    public GUIStyle textStyle;
    float orgscale;

    GameObject[] world;
    GameObject[] farworld;
    /// <summary>
    /// Holds combo / 25 for the next combo multiple that grants a life: 1 means combo 25, 2 means
    /// 50.
    /// </summary>
    int lifeRecoverState = 1;
    /// <summary>
    /// Life value seen at the last check, so ScoreSystem can tell when life has dropped and spawn
    /// the hurt plane once per loss.
    /// </summary>
    int oldlife = 3;
    public AudioSource bgm;

    float width = Screen.width;
    float height = Screen.height;
    public static bool ending = false;
    bool endani = false;
    public GameObject portal;
    public AudioSource transport;
    /// <summary>
    /// Total note count divided by 100, so dividing a hit count by it gives a percentage.
    /// </summary>
    float noteCount;

    public static uint
    jumpState = 0;
    void Start()
    {
        // Hard mode uses 3.85 and easy 3.25; for example, 154 hits on hard give a reach of 154 /
        // 3.85 = 40.
        if (PlayerPrefs.GetInt("isHard") == 1)
        {
            noteCount = 385f / 100;
        }
        else
        {
            noteCount = 325f / 100;
        }
        PlayerPrefs.SetInt("Current", 4);
        ending = false;
        RenderSettings.skybox = Sky;
        // At 0.5 s the cut-scene object shrinks. At 1.5 s it grows and is then destroyed, and
        // gameStart starts the music and gameplay at that same moment.
        Invoke("cutScene", 0.5f);
        Invoke("cutSceneFinish", 1.5f);
        Application.targetFrameRate = 30;
        // -1 is the never-sleep timeout, so the screen stays on during play.
        Screen.sleepTimeout = -1;
        m_CurrentPath = iTweenPath.GetPath(m_PathName);
        endPath = iTweenPath.GetPath("endPath");
        m_Waypoints = m_CurrentPath;
        // For example, if balancePoint is 5 and the path is 100 units long, spotCount is 25, and
        // points are stored where the running length first passes 25, 50 and 75, between the fixed
        // start and end slots.
        m_UniLenPath = new Vector3[balancePoint];
        m_PathLen = iTween.PathLength(m_Waypoints);
        float workPointCount = balancePoint - 1;  //共需幾個平均點
        float spotCount = m_PathLen / workPointCount;  //預期間隔多少路長

        float passToNext = spotCount;  //預期下個點位在多少路徑長
        Vector3 last = m_Waypoints[0];
        m_UniLenPath[0] = last;
        Vector3 p = Vector3.zero;
        float pathCount = 0;
        int nextToSet = 1;

        // Walks the curve in 9999 small steps and sums the chord lengths. Each time the running
        // total passes the next multiple of spotCount, the current sample becomes the next
        // resampled point.
        for (int i = 1; i < 10000; i++)
        {
            p = iTween.PointOnPath(m_Waypoints, (float)i / (10000 - 1));
            pathCount += Vector3.Distance(last, p);  //目前共有多少路徑長

            if (pathCount > passToNext)
            {  //此插值已經過了多少浮點數 ＞ 預期下個點間隔長度
                m_UniLenPath[nextToSet++] = p;  //每插入一個點之後，設定下個要插入的點，並準備進行下次偵測
                passToNext += spotCount;
            }
            last = p;
        }
        // Pins the last slot to the exact path end, because the running total may never pass the
        // final threshold.
        m_UniLenPath[m_UniLenPath.Length - 1] = m_Waypoints[m_Waypoints.Length - 1];

        // note() must run after m_UniLenPath is filled, because it places its markers on it.
        // rendercheck, scheduled below, reads the child array and notenumber that note() sets.
        note();
        lifeInit();
        SetScoreZero();
        GetObject();
        Invoke("speedfix", 65f);
        Invoke("gameStart", 1.5f);
        InvokeRepeating("rendercheck", 0.5f, 1f);
        // This runs after note(), so it replaces the spawned-object count note() stored with
        // noteCount * 100, which is 385 on hard.
        AI_ScoreSystem.notesum = (int)(noteCount * 100);
        

    }

    // Update is called once per frame
    void Update()
    {
        // The ending flag is set from outside and cleared in Start. While it is set, the camera
        // keeps facing the player, and the first such frame starts the exit sequence.
        if (ending)
        {
            camera.transform.LookAt(player.transform.position);
            if (!endani)
            {
                // Sends the player back to the centre lane for the exit.
                state = 2;
                portal.SetActive(true);
                iTween.MoveTo(camera, iTween.Hash("path", endPath, "time", 4.0f));
                // endani is set only here, so the exit sequence runs once per component.
                endani = true;
                // At 1 s, stopFaceTo clears ending so the camera stops tracking the player. At 2.5
                // s, opendoor clears gstart, which freezes movement, input and scoring while the 4
                // s camera path finishes.
                Invoke("stopFaceTo", 1.0f);
                Invoke("opendoor", 2.5f);
            }
        }
        // Runs even before gstart, so the pause menu can hold the music at any time.
        BackgroundPause();
        if (gstart)
        {
            // DetectKeysAndMove advances pathPosition and the player's height first, and
            // FindFloorAndRotation then sets x and z from the new path fraction. ScoreSystem runs
            // before lifeRecover in the same frame.
            DetectKeysAndMove();
            FindFloorAndRotation();
            Player();
            ScoreSystem();
            lifeRecover();
        }
        // Turns crabfighter off again once the animation is back to Run. This is what ends the
        // S-key and right-click attacks, which schedule no SetWeapon.
        if (player.animation.IsPlaying("Run"))
        {
            crabfighter.SetActive(false);
        }

    }

    void stopFaceTo()
    {
        transport.Play();
        ending = false;
        
    }

    void opendoor()
    {
        gstart = false;
    }

    /// <summary>
    /// Pauses the music while the pause menu is open and resumes it only if this method paused it.
    /// pauseState keeps music that has not yet started from being started here.
    /// </summary>
    void BackgroundPause()
    {
        if (AI_GUIpauseMenu.isPause)
        {
            bgm.Pause();
            pauseState = true;
        }
        if (!AI_GUIpauseMenu.isPause && !bgm.isPlaying && pauseState)
        {
            bgm.Play();
            pauseState = false;
        }
    }

    void speedfix()
    {
        // Called once, 65 s into the level, and raises speed by 0.0001.
        speed += 0.0001f;
    }

    void SetWeapon()
    {
        crabfighter.SetActive(false);
    }
    void GetObject()
    {
        farworld = GameObject.FindGameObjectsWithTag("BigFish");
        world = GameObject.FindGameObjectsWithTag("sandyfloor");
    }


    /// <summary>
    /// Runs every second from 0.5 s on. It deactivates objects beyond a squared distance from the
    /// main camera and reactivates them once they are closer; an object exactly on a threshold
    /// keeps its state.
    /// </summary>
    void rendercheck()
    {
        for (int i = 0; i < notenumber; i++)
        {
            // Squared distance 9000 is about 94.9 units. Objects named space are never toggled.
            if (((Camera.mainCamera.transform.position - child[i].transform.position).sqrMagnitude > 9000) && (child[i].name != "space"))
            {
                child[i].SetActive(false);
            }
            else if (((Camera.mainCamera.transform.position - child[i].transform.position).sqrMagnitude < 9000) && (child[i].name != "space"))
            {
                child[i].SetActive(true);
            }
        }
        for (int i = 0; i < farworld.Length; i++)
        {
            // Squared distance 90000 is 300 units.
            if ((Camera.mainCamera.transform.position - farworld[i].transform.position).sqrMagnitude > 90000)
            {
                farworld[i].SetActive(false);
            }
            else if ((Camera.mainCamera.transform.position - farworld[i].transform.position).sqrMagnitude < 90000)
            {
                farworld[i].SetActive(true);
            }
        }
        for (int i = 0; i < world.Length; i++)
        {
            // Squared distance 30000 is about 173.2 units.
            if ((Camera.mainCamera.transform.position - world[i].transform.position).sqrMagnitude > 30000)
            {
                world[i].SetActive(false);
            }
            else if ((Camera.mainCamera.transform.position - world[i].transform.position).sqrMagnitude < 30000)
            {
                world[i].SetActive(true);
            }
        }

    }
    /// <summary>
    /// Subtracts jumpForce before DetectKeysAndMove adds gravity in the same frame, so the player
    /// only rises if jumpForce is larger than gravity.
    /// </summary>
    void jump()
    {
        ySpeed -= jumpForce;
        Debug.Log(ySpeed);
        // Queues Run after the jump clip so the run cycle resumes when it ends.
        player.animation.CrossFade("Jump", 0.1f);
        player.animation.CrossFadeQueued("Run", 0.1f);
        jumpState = 1;
    }
    void Player()
    {
        // Lerp with deltaTime * 10 closes a fixed share of the gap each frame, about a third at 30
        // frames per second, so lane changes ease in rather than snap.
        switch (state)
        {
            case 1:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(-6f, 0, 0), Time.deltaTime * 10);

                break;
            case 2:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(0, 0, 0), Time.deltaTime * 10);

                break;
            case 3:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(6f, 0, 0), Time.deltaTime * 10);

                break;
        }
    }

    void FindFloorAndRotation()
    {
        // For example, pathPosition 5.37 gives fraction 0.37 along m_UniLenPath.
        pathPercent = pathPosition % 1f;
        coordinateOnPath = iTween.PointOnPath(m_UniLenPath, pathPercent);
        // The heading is only updated while the look-ahead point stays inside 0 to 1, so within
        // 0.01 of either end the character keeps its last heading.
        if (pathPercent - lookAheadAmount >= 0 && pathPercent + lookAheadAmount <= 1)
        {
            if (characterDirection == Direction.Forward)
            {

                lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent + lookAheadAmount);

            }
            else
            {

                lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent - lookAheadAmount);

            }
            character.LookAt(lookTarget);
            // Keeps only the yaw, so slopes in the path do not tilt the character.
            character.eulerAngles = new Vector3(0, character.eulerAngles.y, 0);
        }
        // Height comes from the player, which the gravity code moves; only x and z come from the
        // path.
        character.position = new Vector3(coordinateOnPath.x, player.transform.position.y, coordinateOnPath.z);

    }

    void note()
    {
        // The isHard preference picks the chart here, and the same preference picks noteCount in
        // Start.
        if (PlayerPrefs.GetInt("isHard") == 1)
        {
            data = CSVRead.Csvread(csv);
        }
        else
        {
            data = CSVRead.Csvread(easycsv);
        }

        float lookaheaddistance = 0.0001f;
        float divpercent = 1;
        int temp_int = 0;
        // The markers are spaced 1 / (arrlenth + 1) apart, so marker k sits at fraction k /
        // (arrlenth + 1) and is named k, matching chart row k.
        divpercent /= arrlenth + 1;
        Vector3 temp_Vector3;
        for (float i = 0; i < 1; i += divpercent)
        {
            temp = Instantiate(dummy, iTween.PointOnPath(m_UniLenPath, i), transform.rotation) as GameObject;
            temp.name = temp_int + "";
            // Uses the same look-ahead rule as FindFloorAndRotation with a smaller offset.
            // characterDirection still holds its default value, Forward, because Start runs before
            // any DetectKeysAndMove.
            if (i - lookaheaddistance >= 0 && i + lookaheaddistance <= 1)
            {
                if (characterDirection == Direction.Forward)
                {

                    temp_Vector3 = iTween.PointOnPath(m_UniLenPath, i + lookaheaddistance);

                }
                else
                {

                    temp_Vector3 = iTween.PointOnPath(m_UniLenPath, i - lookaheaddistance);

                }
                temp.transform.LookAt(temp_Vector3);
                temp.transform.eulerAngles = new Vector3(0, temp.transform.eulerAngles.y, 0);
            }
            temp.transform.parent = notesdummy.transform;
            temp_int++;

        }
        // Moving the parent carries every marker with it, since they are its children.
        notesdummy.transform.position = new Vector3(0, 1.5f, 0);



        // Column 3 of row i holds the type. Columns 0, 1 and 2 hold the right, centre and left
        // lanes, found as children R, C and L of marker i. The lookups need notesdummy to be a
        // root object named Notesdummy and the dummy prefab to have those three children.
        for (int i = 0; i < arrlenth - 1; i++)
        {

            if (data[i][3] == "note")
            {
                for (int j = 0; j < 3; j++)
                {
                    switch (j)
                    {
                        case 0:
                            // A value of 1 puts a side note 1.5 above the marker, and 2 puts it 5
                            // above; any other value spawns nothing in this lane.
                            switch (data[i][j])
                            {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");

                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 1.5f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    // Naming by the running count lets the final loop fetch each
                                    // spawned object as Notes/i.
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");

                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 5.0f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;

                            }
                            break;
                        case 1:
                            switch (data[i][j])
                            {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");

                                    // Centre notes use the createnotes prefab and sit only 0.5
                                    // above the marker for value 1.
                                    temp = Instantiate(createnotes, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 0.5f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";

                                    notenumber++;
                                    break;
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");

                                    temp = Instantiate(createnotes, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 5.0f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;

                            }
                            break;
                        case 2:
                            switch (data[i][j])
                            {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");

                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 1.5f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");

                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) + 5.0f, temp_dummy.transform.position.z), transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;

                            }
                            break;

                    }
                }
            }

            if (data[i][3] == "ink")
            {

                temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");
            }
            // Crab rows react only to the value 1. The centre crab sits 2.5 below its marker, and
            // side crabs sit at marker height.
            if (data[i][3] == "crab")
            {
                for (int j = 0; j < 3; j++)
                {
                    switch (j)
                    {
                        case 0:
                            switch (data[i][j])
                            {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");
                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y - 0f, temp_dummy.transform.position.z), Quaternion.Euler(temp_dummy.transform.rotation.x, temp_dummy.transform.rotation.y, temp_dummy.transform.rotation.z)) as GameObject;
                                    // Sets yaw to 90 and pitch to 0 whatever the spawn rotation
                                    // was, keeping only the roll.
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;
                            }
                            break;
                        case 1:
                            switch (data[i][j])
                            {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");

                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x, (temp_dummy.transform.position.y) - 2.5f, temp_dummy.transform.position.z), Quaternion.Euler(temp_dummy.transform.rotation.x, temp_dummy.transform.rotation.y, temp_dummy.transform.rotation.z)) as GameObject;
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";

                                    notenumber++;
                                    break;

                            }
                            break;
                        case 2:
                            switch (data[i][j])
                            {

                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");
                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y, temp_dummy.transform.position.z), Quaternion.Euler(temp_dummy.transform.rotation.x, temp_dummy.transform.rotation.y, temp_dummy.transform.rotation.z)) as GameObject;
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber + "";
                                    notenumber++;
                                    break;

                            }
                            break;


                    }

                }

            }


        }

        // child[i] is the i-th spawned note or crab, which rendercheck reads. The lookup needs
        // notes to be a root object named Notes.
        child = new GameObject[notenumber];
        AI_ScoreSystem.notesum = notenumber;
        for (int i = 0; i < notenumber; i++)
        {
            child[i] = GameObject.Find("Notes/" + i);
        }


    }



    /// <summary>
    /// Handles one frame of input and vertical motion. It moves along the path, reads taps, swipes
    /// and keys into attacks, lane changes and jumps, then applies gravity and lands the player on
    /// the raycast floor.
    /// </summary>
    void DetectKeysAndMove()
    {
        characterDirection = AI_Level04.Direction.Forward;


        if (!AI_GUIpauseMenu.isPause)
        {
            // With speed 0.2, the path fraction covers the whole path in 5 seconds.
            pathPosition += Time.deltaTime * speed;
        }
        else
        {
            pathPosition = pathPosition;
        }


        // Desktop tap attack: a release under 5 pixels from its press on both axes.
        if ((Application.platform != RuntimePlatform.Android) && (Application.platform != RuntimePlatform.IPhonePlayer) && Input.GetMouseButtonUp(0) && (!moving) && (jumpState == 0) && ((Mathf.Abs(Input.mousePosition.x - dx) < 5) && ((Mathf.Abs(Input.mousePosition.y - dy) < 5))))
        {
            // Uses the dx and dy stored at the last press, so a release under 5 pixels away on
            // both axes counts as a tap.
            player.animation.CrossFade("Attack", 0.001f);
            player.animation.CrossFadeQueued("Run", 0.001f);
            if (player.animation.IsPlaying("Attack"))
            {
                // crabfighter is enabled only if the crossfade already reports Attack as playing;
                // SetWeapon turns it off 0.2 s later.
                crabfighter.SetActive(true);
            }
            Invoke("SetWeapon", 0.2f);
        }

        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            if (Input.touchCount > 0)
            {
                // On phones, every new first touch attacks, whether or not it becomes a swipe.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    player.animation.CrossFade("Attack", 0.001f);
                    player.animation.CrossFadeQueued("Run", 0.001f);
                    if (player.animation.IsPlaying("Attack"))
                    {
                        crabfighter.SetActive(true);
                    }
                    Invoke("SetWeapon", 0.2f);
                }

            }
        }



        // A press stores its position, and the release stores the drag vector in gestrue for the
        // checks below. Each matched check clears it; a drag that matches none keeps its value
        // until the next release.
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




        //swipe gestrue leftturn
        if ((gestrue.x < -90) && (Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x)))
        {
            // A horizontal swipe must exceed 90 pixels and be more horizontal than vertical. For
            // example, (-120, 40) moves one lane left, and lane 1 is the limit.
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1)
                state--;
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);
        }
        //swipe gestrue rightturn
        if ((gestrue.x > +90) && (Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x)))
        {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3)
                state++;
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);
        }

        //swipe gestrue back attack
        if (gestrue.y < -120)
        {
            // A downward drag past 120 pixels is only cleared, and nothing else happens.
            gestrue = new Vector2(0, 0);
        }

        //swipe gestrue 'jump'
        if ((gestrue.y > +50) && ((jumpState == 0)) && (Mathf.Abs(gestrue.y) > Mathf.Abs(gestrue.x)))
        {
            // Upward drags need only 50 pixels but must be mostly vertical. For example, (20, 80)
            // jumps, while (100, 80) is a right swipe that was handled and cleared above.
            jump();
            gestrue = new Vector2(0, 0);
        }

        //up
        if (Input.GetKeyDown(KeyCode.W) && ((jumpState == 0)))
        {
            jump();
        }


        if (Input.GetKeyDown(KeyCode.Z))
        {
            // Skips ahead 0.03 of the path fraction.
            pathPosition += 0.03f;
        }

        //score life test
        if (Input.GetKeyDown(KeyCode.X))
        {
            AI_ScoreSystem.combo++;
        }

        //forward  attack
        if (Input.GetKeyDown(KeyCode.S))
        {
            player.animation.CrossFade("Attack", 0.05f);
            player.animation.CrossFadeQueued("Run", 0.05f);
            if (player.animation.IsPlaying("Attack"))
            {
                crabfighter.SetActive(true);
            }
        }
        //pc forward  attack
        if (Input.GetMouseButtonUp(1))
        {
            // Right-click plays Attack_S. Like the S key, it schedules no SetWeapon, so Update
            // switches crabfighter off when Run plays again.
            player.animation.CrossFade("Attack_S", 0.001f);
            player.animation.CrossFadeQueued("Run", 0.001f);
            if (player.animation.IsPlaying("Attack_S"))
            {
                crabfighter.SetActive(true);
            }
        }

        //left
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // The arrow keys and A/D follow the same lane rule as the swipes: one step per press,
            // kept within 1 to 3.
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1)
                state--;
            player.animation.CrossFadeQueued("Run", 0.2f);
        }
        //right
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3)
                state++;
            player.animation.CrossFadeQueued("Run", 0.2f);
        }

        //a
        if (Input.GetKeyDown(KeyCode.A))
        {
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1)
                state--;
            player.animation.CrossFadeQueued("Run", 0.2f);
        }
        //d
        if (Input.GetKeyDown(KeyCode.D))
        {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3)
                state++;
            player.animation.CrossFadeQueued("Run", 0.2f);
        }


        // Casts 10 units down from 2 units above the player, on layer 11 only, so a floor up to 8
        // units below the feet is found.
        if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y + 2, player.transform.position.z), -Vector3.up, out hit, 10, layerMask))
        {
            floorPosition = hit.point;
        }

        // Gravity is added once per frame and is not scaled by time, while the position change
        // uses deltaTime.
        ySpeed += gravity;   //重力加速度影響垂直速度
        ymove = (player.transform.position.y - ySpeed * Time.deltaTime);
        player.transform.position = new Vector3(player.transform.position.x, ymove, player.transform.position.z);

        // Landing clamps the player to the floor, stops vertical motion and allows the next jump.
        if (player.transform.position.y < floorPosition.y)
        {    //如果角色的y位置低於地板的y位置
            ySpeed = 0;                      //角色垂直速度歸零
            jumpState = 0;

            player.transform.position = new Vector3(player.transform.position.x, floorPosition.y, player.transform.position.z);
        }
        // Keeps girlPosition at floor height every frame, even while the player is in the air.
        girlPosition.position = new Vector3(girlPosition.position.x, floorPosition.y, girlPosition.position.z);
    }

    /// <summary>
    /// Resets the shared score state for a new run; life starts at 3 to match the three icons that
    /// lifeInit creates.
    /// </summary>
    void SetScoreZero()
    {
        AI_ScoreSystem.score = 0;
        AI_ScoreSystem.combo = 0;
        AI_ScoreSystem.maxcombo = 0;
        AI_ScoreSystem.notescore = 0;
        AI_ScoreSystem.hitscore = 0;
        AI_ScoreSystem.notecount = 0;
        AI_ScoreSystem.hitcount = 0;
        AI_ScoreSystem.reach = 0;
        AI_ScoreSystem.life = 3;
    }
    void ScoreSystem()
    {
        // For example, notescore 1000, hitscore 500, maxcombo 10 and 154 hits on hard give 1000 +
        // 500 + 2000 + 40 = 3540.
        AI_ScoreSystem.score = AI_ScoreSystem.notescore + AI_ScoreSystem.hitscore + AI_ScoreSystem.maxcombo * 200 + (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        AI_ScoreSystem.reach = (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        if (AI_ScoreSystem.combo > AI_ScoreSystem.maxcombo)
            AI_ScoreSystem.maxcombo = AI_ScoreSystem.combo;
        // Any drop below the last seen life spawns a hurt plane 5 units along world z from the GUI
        // camera and parents it there.
        if (AI_ScoreSystem.life < oldlife)
        {
            newplane = Instantiate(hurtplane, new Vector3(GUICamera.transform.position.x, GUICamera.transform.position.y, GUICamera.transform.position.z + 5f), hurtplane.transform.rotation) as GameObject;
            newplane.transform.parent = GUICamera.transform;

            oldlife = AI_ScoreSystem.life;
        }
        if (AI_ScoreSystem.life == 0)
        {
            // With no life left, the Result scene loads right away.
            Application.LoadLevel("Result");
        }
    }
    void lifeRecover()
    {
        // Combo 0 never matches, since combo / 25 is 0 while lifeRecoverState starts at 1. At
        // combo 25 the state is 1, so one life is added and the state becomes 2, and the next life
        // waits for combo 50.
        if (AI_ScoreSystem.combo % 25 == 0 && lifeRecoverState == AI_ScoreSystem.combo / 25)
        {
            AI_ScoreSystem.life++;
            oldlife = AI_ScoreSystem.life;
            lifeRecoverState++;
            // Life is capped at 5, and no new icon is made once the cap is hit.
            if (AI_ScoreSystem.life > 5)
            {
                AI_ScoreSystem.life = 5;
                oldlife = 5;
            }
            else
            {
                templife = Instantiate(newlife) as GameObject;
                templife.transform.parent = lifeMother.transform;
                templife.transform.localPosition = new Vector3(0.8f, (0.65f), 0);
                templife.name = "life" + AI_ScoreSystem.life;

                // The new icon starts at (0.8, 0.65) and slides to x = 1.8 - 0.3 * life, so life 4
                // lands at 0.6, next to the icons from lifeInit.
                iTween.MoveTo(templife, iTween.Hash("x", 1.8f - 0.3f * AI_ScoreSystem.life, "y", -0.8f, "time", 2.0f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));


            }
        }
        // When combo restarts at 1, the recovery count starts again from the first multiple of 25.
        if (AI_ScoreSystem.combo == 1)
        {
            lifeRecoverState = 1;
        }
    }
    void lifeInit()
    {
        // Places icons life1, life2 and life3 at x 1.5, 1.2 and 0.9, the same positions as the
        // lifeRecover formula for lives 1 to 3.
        float startpoint = 1.5f;

        for (int i = 1; i < 4; i++)
        {
            templife = Instantiate(newlife) as GameObject;
            templife.transform.parent = lifeMother.transform;
            templife.transform.localPosition = new Vector3(startpoint, -0.8f, 0);
            templife.name = "life" + i;

            startpoint -= 0.3f;
        }
    }

    void gameStart()
    {
        bgm.Play();
        gstart = true;
    }
    void cutScene()
    {
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 0.45, "y", 0.45, "time", 1, "easetype", iTween.EaseType.easeOutCubic));
    }

    void cutSceneFinish()
    {
        // When the grow finishes, iTween calls destoryObj on this object and passes cutSceneObj to
        // it; loading is removed right away.
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 350, "y", 350, "time", 1, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "destoryObj", "onCompleteTarget", this.gameObject, "oncompleteparams", cutSceneObj));
        Destroy(loading);
    }
    void destoryObj(GameObject obj)
    {
        Destroy(obj);
    }
}
