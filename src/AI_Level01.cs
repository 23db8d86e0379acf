/*
 * Runs one level of a three-lane rhythm runner. A character moves along an iTween path at a steady
 * rate, changes lanes, jumps and attacks, and the level spawns notes and crabs from a CSV chart
 * along that path. Start resamples the named path into points spaced at equal arc length, so a
 * path fraction maps to even distance, and builds the chart objects on that resampled path. Once
 * gameStart sets gstart, Update reads input, applies gravity, places the character on the path,
 * eases the player into its lane and recomputes score and life in the static AI_ScoreSystem
 * fields. Invoke timers run the opening scale animation and the game start, and a repeating timer
 * culls distant objects once per second.
 */
using UnityEngine;
/// <summary>
/// Scene objects and prefabs come from public fields set on the component, and the static fields
/// jumpState and child can be read by other classes.
/// </summary>
public class AI_Level01 : MonoBehaviour {

    /// <summary>
    /// Awake runs before Start, so score fields and the pause flag are reset before Start writes
    /// notesum. The cut scene opens at 0.5 s and finishes at 1.5 s. Audio is paused here only when
    /// both tracks are already playing.
    /// </summary>
    void Awake() {
        Application.targetFrameRate = 30;
        Invoke("cutScene", 0.5f);
        Invoke("cutSceneFinish",1.5f);

        SetScoreZero();
        AI_GUIpauseMenu.isPause = false;
        if (bgm.isPlaying && vocal.isPlaying) {
            bgm.Pause();
            vocal.Pause();
        }
    }
    //位置調整
    public string m_PathName       = string.Empty;
    /// <summary>
    /// Holds the same array returned by iTweenPath.GetPath, which contains the raw control points
    /// of the named path.
    /// </summary>
    public Vector3[] m_Waypoints;
    /// <summary>
    /// Points resampled by Start at about equal arc-length spacing, balancePoint of them in all;
    /// every runtime path lookup and note placement uses this array, not the raw waypoints.
    /// </summary>
    public Vector3[] m_UniLenPath;
    Vector3[] m_CurrentPath;
    public float m_Speed;
    float m_PathLen;
    /// <summary>
    /// Number of resampled points, which needs to be at least 2 because Start divides the path
    /// length by balancePoint - 1.
    /// </summary>
    public int balancePoint;
    public Transform cposition;
    public Transform cameraLookAt;
    public Transform girlPosition;
    public Transform character;

    public GameObject camera;
    public GameObject player;
    public GameObject cutSceneObj;
    public GameObject loading;
    /////////////////////////////

    public float gravity = 2.8f;
    /// <summary>
    /// Only the fractional part is used as the position along the path, so the starting value 5
    /// gives 5 % 1 = 0, the path start; at speed 0.2 one full lap takes 5 seconds.
    /// </summary>
    private float pathPosition = 5f;
    public float jumpForce = 0.85f;
    float ymove;
    bool moving = false;
    float pathPercent;
    float lookAheadAmount = 0.01f;
    Direction characterDirection;
    /// <summary>
    /// Vertical speed, where a positive value moves the player down; jump makes it negative, and
    /// gravity is added to it once per frame without scaling by deltaTime.
    /// </summary>
    float ySpeed;
    /// <summary>
    /// Bit mask for layer 11 only, so the floor raycast ignores every other layer.
    /// </summary>
    int layerMask = 1 << 11;
    Vector3 floorPosition;
    public float percentage = 0f;

    /// <summary>
    /// Lane index: 1, 2 and 3 map in Player to local x of -6, 0 and +6; input clamps it to that
    /// range.
    /// </summary>
    int state = 2;

    public float speed = 0.2f;

    RaycastHit hit;//地形碰撞資訊

    /// <summary>
    /// Is 0 while grounded and 1 after jump; landing resets it, and jumps and desktop tap attacks
    /// are refused while it is 1.
    /// </summary>
    public static uint jumpState = 0;

    Vector3 coordinateOnPath;
    Vector3 lookTarget;

    public float smooth = 0.1f;
    //------------------------------------------
    //讀取檔案
    public TextAsset easycsv;
    public TextAsset csv; 
    /// <summary>
    /// Replaced wholesale by the CSVRead result in note(), so the 600-row size set here does not
    /// limit the chart.
    /// </summary>
    public string[][] data = new string[600][];
    //載入物件
    public GameObject dummy;
    public GameObject notes;
    public GameObject notesdummy;
    public GameObject createnotes;
    public GameObject createnotesLR;
    public GameObject crab;
    GameObject temp;
    /// <summary>
    /// Chart row count; note() lays out about arrlenth + 1 markers and reads rows 0 to arrlenth -
    /// 2.
    /// </summary>
    public int arrlenth;
    public GameObject temp_dummy;
    int notenumber = 0;
    /// <summary>
    /// Spawned notes and crabs, where index k is the object named k under Notes; rendercheck walks
    /// this array.
    /// </summary>
    public static GameObject[] child;
    GameObject[] world;
    public GameObject crabfighter;
    public GameObject hurtplane;
    GameObject newplane;
    /// <summary>
    /// Last life value seen by ScoreSystem; a lower current life means a hit was taken.
    /// </summary>
    int oldlife = 3;

    //判斷滑動
    private float width = Screen.width;
    private float height = Screen.height;
    bool touchBegan;
    Vector2 gestrue;

    /// <summary>
    /// dx, dy hold the mouse or touch press position and dx2, dy2 the release position; their
    /// difference is the swipe vector.
    /// </summary>
    float dx, dx2, dy, dy2;

    public GameObject GUICamera;

    //score
    public GUIStyle textStyle;
    float orgscale;

    public AudioSource bgm;
    public AudioSource vocal;

    /// <summary>
    /// The next combo milestone, in units of 25, that grants a life: 1 means combo 25, 2 means
    /// combo 50.
    /// </summary>
    int lifeRecoverState = 1;

    float timeA;    //timer for interval
    public int fps; //fps for current interval
    public int lastFPS; //fps from last interval

    public GameObject newlife;
    GameObject templife;
    public GameObject lifeMother;
    public GameObject lifeobj;

    /// <summary>
    /// Divisor that turns hit counts into the reach value; it is 1.53 on hard and 1.47 otherwise,
    /// and times 100 it becomes notesum at the end of Start.
    /// </summary>
    float noteCount;

    // Use this for initialization
    void Start() {
        if (PlayerPrefs.GetInt("isHard") == 1) {
            noteCount = 1.53f;
        }
        else {
            noteCount = 1.47f;
        }
        PlayerPrefs.SetInt("Current", 1);
        // notesum is written three times during startup: 151 here, the spawned count in note(),
        // and finally about noteCount * 100 truncated, which is the value that stays.
        AI_ScoreSystem.notesum = 151;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        m_CurrentPath = iTweenPath.GetPath(m_PathName);
        m_Waypoints = m_CurrentPath;



        // Walks 9,999 samples of iTween's curve, adds up the distance between them, and stores a
        // point each time the running total passes the next multiple of step. For example, a path
        // length of 900 with balancePoint 10 gives step 100, so points are kept near distances
        // 100, 200 and so on.
        m_UniLenPath = new Vector3[balancePoint];
        m_PathLen = iTween.PathLength(m_Waypoints);
        float step = m_PathLen / ((float)balancePoint-1);
        float NextDis = step;
        Vector3 prePos = m_Waypoints[0];
        m_UniLenPath[0] = prePos;
        Vector3 cinPos = Vector3.zero;
        float tmpDis = 0.0f;
        int NewWayPos = 1;
        for (int i = 1; i < 10000; ++i) {
            cinPos = iTween.PointOnPath(m_Waypoints,i /9999f);
            tmpDis += Vector3.Distance(prePos,cinPos);
            if (tmpDis > NextDis) {
                m_UniLenPath[NewWayPos ++ ] = cinPos;
                NextDis += step;
            }
            prePos = cinPos;


        }
        // Forces the last point onto the exact path end, since float rounding may keep the running
        // total from passing the final threshold.
        m_UniLenPath[(m_UniLenPath.Length - 1)] = m_Waypoints[(m_Waypoints.Length - 1)];

        // note() needs m_UniLenPath already built and finds markers under notesdummy by name, so
        // notesdummy is destroyed only afterwards. GetObject fills world before the first
        // rendercheck at 1 s.
        note();
        GetObject();
        Destroy(notesdummy);
        // The game starts at 1.5 s after Start, alongside the cut-scene finish scheduled in Awake.
        Invoke("gameStart", 1.5f);
        InvokeRepeating("rendercheck", 1.0f, 1.0f);



        lifeInit();
        AI_ScoreSystem.notesum = (int)(noteCount * 100);
    }
    /// <summary>
    /// Starts both audio tracks and sets gstart, which is the only switch that lets Update run the
    /// gameplay steps.
    /// </summary>
    void gameStart() {
        bgm.Play();
        vocal.Play();
        gstart = true;
    }
    bool gstart;
    bool pauseState;
	// Update is called once per frame
	void Update () {
        // The L key toggles the life display, and this check runs even before the game starts.
        if (Input.GetKeyDown(KeyCode.L)) {
            lifeobj.SetActive(!lifeobj.activeSelf);
        }
        if (gstart) {
            BackgroundPause();
            DetectKeysAndMove();
            FindFloorAndRotation();
            Player();
            // The crab-fighter object is shown when an attack animation plays and is hidden again
            // once Run plays.
            if (player.animation.IsPlaying("Run")) {
                crabfighter.SetActive(false);
            }
            ScoreSystem();
            lifeRecover();
        }
	}
    void LateUpdate() {
    }
    /// <summary>
    /// pauseState records that the menu paused the audio, so the tracks restart only after a real
    /// pause and not when they stop on their own.
    /// </summary>
    void BackgroundPause() {
        if (AI_GUIpauseMenu.isPause ) {
            bgm.Pause();
            vocal.Pause();
            pauseState = true;
        }
        if (!AI_GUIpauseMenu.isPause && !vocal.isPlaying && !bgm.isPlaying && pauseState == true){
            bgm.Play();
            vocal.Play();
            pauseState = false;
        }
    }

    void SetScoreZero() {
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
    void ScoreSystem() {
        // For example, notescore 1000, hitscore 500, maxcombo 10 and 73 notes plus hits with
        // noteCount 1.47 give 1000 + 500 + 2000 + (int)(49.66) = 3549, with reach 49.
        AI_ScoreSystem.score = AI_ScoreSystem.notescore + AI_ScoreSystem.hitscore + (AI_ScoreSystem.maxcombo * 200) + (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        AI_ScoreSystem.reach = (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        if (AI_ScoreSystem.combo > AI_ScoreSystem.maxcombo) {
            AI_ScoreSystem.maxcombo = AI_ScoreSystem.combo;
        }
        // When a hit is detected, a hurt plane is spawned 5 units ahead of the GUI camera in z and
        // parented to it; oldlife is then updated so each loss spawns only one plane.
        if (AI_ScoreSystem.life < oldlife) {
            newplane = Instantiate(hurtplane, new Vector3(GUICamera.transform.position.x,GUICamera.transform.position.y,GUICamera.transform.position.z + 5f),hurtplane.transform.rotation) as GameObject;
            newplane.transform.parent = GUICamera.transform;
            oldlife = AI_ScoreSystem.life;
        }
        // Reaching zero lives loads the Result scene on the same frame.
        if (AI_ScoreSystem.life == 0) {
            Application.LoadLevel("Result");
        }
    }

    void DetectKeysAndMove() {
        // Direction is set to Forward every frame, so FindFloorAndRotation always looks ahead
        // along the path.
        characterDirection = Direction.Forward;
        if (!AI_GUIpauseMenu.isPause) {
            // While paused the position stays put, which freezes path movement.
            pathPosition += Time.deltaTime * speed;
        }
        else {
            pathPosition = pathPosition;
        }
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
            if (Input.GetMouseButtonUp(0)) {
                // On desktop, a release counts as a tap attack only when the drag from the press
                // was under 5 pixels on both axes.
                if (!moving && jumpState == 0 && Mathf.Abs(Input.mousePosition.x - dx) < 5 && Mathf.Abs(Input.mousePosition.y - dy) < 5) {
                    player.animation.CrossFade("Attack", 0.001f);
                    player.animation.CrossFadeQueued("Run", 0.001f);
                    if (player.animation.IsPlaying("Attack")) {
                        crabfighter.SetActive(true);
                    }
                }
            }
        }
        // On mobile every new touch starts an attack, and touchBegan then blocks the left and
        // right swipe checks in that frame.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
                touchBegan = true;
                player.animation.CrossFade("Attack", 0.001f);
                player.animation.CrossFadeQueued("Run", 0.001f);
                if (player.animation.IsPlaying("Attack")) {
                    crabfighter.SetActive(true);
                }
            }
            else {
                touchBegan = false;
            }
        }

        if (Input.GetMouseButtonDown(0)) {
            dx = Input.mousePosition.x;
            dy = Input.mousePosition.y;
        }

        // The swipe vector is kept until one of the branches below clears it, so an unmatched
        // gesture stays pending across frames.
        if (Input.GetMouseButtonUp(0)) {
            dx2 = Input.mousePosition.x;
            dy2 = Input.mousePosition.y;
            gestrue.x = dx2 - dx;
            gestrue.y = dy2 - dy;
        }
        // A left swipe has to move more than 100 px left and be more horizontal than vertical; for
        // example, (-150, 40) moves one lane left.
        if (gestrue.x < -100 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x) && !touchBegan) {
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1) state--;
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);
        }
        if (gestrue.x > 100 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x) && !touchBegan) {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3) state++;
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);
        }
        // Downward swipes of more than 120 px are discarded without any action.
        if (gestrue.y < -120) {
            gestrue = new Vector2(0, 0);
        }
        // An upward swipe of more than 50 px that is more vertical than horizontal jumps. If it
        // arrives while airborne it is not cleared, so it fires on landing.
        if (gestrue.y > 50 && jumpState == 0 && Mathf.Abs(gestrue.y) > Mathf.Abs(gestrue.x)) {
            jump();
            gestrue = new Vector2(0, 0);
        }

        if (Input.GetKeyDown(KeyCode.W) && jumpState == 0) {
            jump();
        }

        
        // The Z key jumps the path position ahead by 0.03, which is 3% of a lap.
        if (Input.GetKeyDown(KeyCode.Z)) {
            pathPosition += 0.03f; 
        }
      
        if (Input.GetKeyDown(KeyCode.X)) {
            AI_ScoreSystem.combo++;
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            player.animation.CrossFade("Attack", 0.05f);
            player.animation.CrossFadeQueued("Run", 0.05f);
            if (player.animation.IsPlaying("Attack")) {
                crabfighter.SetActive(true);
            }

        }
        // A right mouse release plays the Attack_S variant rather than Attack.
        if (Input.GetMouseButtonUp(1)) {
            player.animation.CrossFade("Attack_S", 0.001f);
            player.animation.CrossFadeQueued("Run", 0.001f);
            if (player.animation.IsPlaying("Attack_S")) {
                crabfighter.SetActive(true);
            }
        }
        // Arrow-key lane changes also hide the crab fighter, which the A and D keys do not.
        if (Input.GetKeyDown("left")) {
            player.animation.CrossFade("TurnL", 0.08f);
            crabfighter.SetActive(false);
            if (state > 1) state--;
            player.animation.CrossFadeQueued("Run", 0.2f);
            
        }
       
        if (Input.GetKeyDown("right")) {
            player.animation.CrossFade("TurnR", 0.08f);
            crabfighter.SetActive(false);
            if (state < 3) state++;
            player.animation.CrossFadeQueued("Run", 0.2f);
           
        }
        if (Input.GetKeyDown(KeyCode.A)) {
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1) state--;
            player.animation.CrossFadeQueued("Run", 0.2f);

        }

        if (Input.GetKeyDown(KeyCode.D)) {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3) state++;
            player.animation.CrossFadeQueued("Run", 0.2f);

        }
        // Casts down from 2 units above the player for up to 10 units; on a miss, floorPosition
        // keeps its last value.
        if (Physics.Raycast(new Vector3(player.transform.position.x,player.transform.position.y + 2,player.transform.position.z), -Vector3.up, out hit, 10f, layerMask)) {
                floorPosition = hit.point;
        }

        // Adding gravity every frame pushes ySpeed toward falling; y then drops by ySpeed *
        // deltaTime.
        ySpeed += gravity;
        ymove = player.transform.position.y - ySpeed * Time.deltaTime;
        player.transform.position = new Vector3(player.transform.position.x, ymove, player.transform.position.z);
        // Landing snaps the player to the floor and resets the vertical speed and jump state,
        // which allows another jump.
        if (player.transform.position.y < floorPosition.y) {
            ySpeed = 0;
            jumpState = 0;
            player.transform.position = new Vector3(player.transform.position.x, floorPosition.y, player.transform.position.z);
        }
        // The girl object follows the floor height only; its x and z are left unchanged.
        girlPosition.position = new Vector3(girlPosition.position.x, floorPosition.y, girlPosition.position.z);
    }

   /// <summary>
   /// Subtracting jumpForce makes ySpeed negative, which moves the player up until gravity turns it
   /// positive again.
   /// </summary>
   void jump() {
        ySpeed -= jumpForce;
        player.animation.CrossFade("Jump", 0.1f);
        player.animation.CrossFadeQueued("Run", 0.1f);
        jumpState = 1;
    }


    /// <summary>
    /// For example, pathPosition 5.37 gives fraction 0.37, so the character is placed at that point
    /// and faces the point at 0.38. Facing is updated only when both look points fall inside [0,
    /// 1], so below 0.01 or above 0.99 the last rotation is kept.
    /// </summary>
    void FindFloorAndRotation() {
        pathPercent = pathPosition % 1;

        coordinateOnPath = iTween.PointOnPath(m_UniLenPath, pathPercent);



        // if its in bounds
        if (pathPercent - lookAheadAmount >= 0 && pathPercent + lookAheadAmount <= 1) {
            if (characterDirection == Direction.Forward)
                lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent + lookAheadAmount);
            else
                lookTarget = iTween.PointOnPath(m_UniLenPath, pathPercent - lookAheadAmount);

            character.LookAt(lookTarget);

            // Pitch and roll are dropped so the character only turns around the vertical axis.
            character.eulerAngles = new Vector3(0, character.eulerAngles.y, 0);
        }
        // x and z come from the path and y comes from the player, whose height is set by the
        // gravity and floor logic.
        character.position = new Vector3(coordinateOnPath.x, player.transform.position.y, coordinateOnPath.z);
    }
    /// <summary>
    /// Each frame covers deltaTime * 10 of the remaining distance to the lane, about a third of it
    /// at 30 fps, so lane changes ease in.
    /// </summary>
    void Player() {
        switch (state) {
            case 1: player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(-6, 0, 0), Time.deltaTime * 10); break;
            case 2: player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(0, 0, 0), Time.deltaTime * 10); break;
            case 3: player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(6, 0, 0), Time.deltaTime * 10); break;
            default: break;
        }
    }
    /// <summary>
    /// Loads the hard or easy chart, places about arrlenth + 1 marker prefabs at even path
    /// fractions under notesdummy, named by index, and then spawns notes at each marker's R, C or L
    /// child.
    /// </summary>
    void note() {
        if (PlayerPrefs.GetInt("isHard") == 1) {
            data = CSVRead.Csvread(csv);
        }
        else {
            data = CSVRead.Csvread(easycsv);
        }
        //路線可見的精緻度
        float step = 0.0001f;


        float m_step = 1f;
        int count = 0;
        // Dividing by arrlenth + 1 leaves room for the rows, with i stepping 0, m_step, 2 * m_step
        // and so on while i is below 1.
        m_step = m_step / (arrlenth + 1);
        for (float i = 0f; i < 1f; i += m_step) {
            temp = Instantiate(dummy, iTween.PointOnPath(m_UniLenPath, i), base.transform.rotation) as GameObject;
            temp.name = count.ToString();
            //用來讓地形與物件的角度相同
            if (i - step >= 0 && i + step <= 1) {
                Vector3 lookTarget;
                if (characterDirection == Direction.Forward)
                    lookTarget = iTween.PointOnPath(m_UniLenPath, i + step);
                else
                    lookTarget = iTween.PointOnPath(m_UniLenPath, i - step);

                temp.transform.LookAt(lookTarget);

                temp.transform.eulerAngles = new Vector3(0, temp.transform.eulerAngles.y, 0);
            }
            temp.transform.parent = notesdummy.transform;
            count++;
        }
        // Moving the parent after its children are placed raises every marker by 1.5 units.
        notesdummy.transform.position = new Vector3(0f, 1.5f, 0f);

        // Column 3 picks the row type: "a" spawns notes and "b" spawns crabs. Columns 0, 1 and 2
        // map to the R, C and L markers. For notes, "1" is low at +0.5 and "2" is high at +4.5.
        for(int i = 0 ; i < (arrlenth - 1) ; i++) {
            if (data[i][3]=="a") {
                for (int j = 0; j < 3; j++) {
                    switch (j) {
                        case 0:
                            switch (data[i][j]) {
                                //R
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");
                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y + .5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");
                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y + 4.5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                        case 1:
                            switch (data[i][j]) {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");
                                    temp = Instantiate(createnotes, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y+.5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                                //高
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");
                                    temp = Instantiate(createnotes, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y + 4.5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                        case 2:
                            switch (data[i][j]) {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");
                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y + .5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                                case "2":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");
                                    temp = Instantiate(createnotesLR, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y + 4.5f, temp_dummy.transform.position.z), base.transform.rotation) as GameObject;
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                    }
                }
            }
            if (data[i][3] == "b") {
                for (int j = 0; j < 3; j++) {
                    switch (j) {
                        case 0:
                            switch (data[i][j]) {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/R");
                                    // Crabs use only value "1" and sit 1.5 below the marker,
                                    // turned to local yaw 90.
                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x,temp_dummy.transform.position.y - 1.5f, temp_dummy.transform.position.z), temp_dummy.transform.rotation) as GameObject;
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                        case 1:
                            switch (data[i][j]) {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/C");
                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y - 1.5f, temp_dummy.transform.position.z), temp_dummy.transform.rotation) as GameObject;
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                        case 2:
                            switch (data[i][j]) {
                                case "1":
                                    temp_dummy = GameObject.Find("Notesdummy/" + i + "/L");
                                    temp = Instantiate(crab, new Vector3(temp_dummy.transform.position.x, temp_dummy.transform.position.y - 1.5f, temp_dummy.transform.position.z), temp_dummy.transform.rotation) as GameObject;
                                    temp.transform.localEulerAngles = new Vector3(0, 90, temp.transform.localEulerAngles.z);
                                    temp.transform.parent = notes.transform;
                                    temp.name = notenumber.ToString();
                                    notenumber++;
                                    break;
                            }
                            break;
                    }
                }
            }
        }
        // Each spawned object is named by a running number so it can be found here as Notes/k,
        // which assumes the notes object is a root named Notes.
        int k;
        child = new GameObject[notenumber];
        AI_ScoreSystem.notesum = notenumber;
        for (k = 0; k < notenumber; k++) {
            child[k] = GameObject.Find("Notes/"+k);
        }
    }
    /// <summary>
    /// Every second, notes farther than 100 units (squared 10000) and floor pieces farther than 250
    /// units (squared 62500) are deactivated, and closer ones are activated. An object at exactly
    /// the limit keeps its current state.
    /// </summary>
    void rendercheck() {
        //notes
        for(int i = 0 ; i < notenumber ; i ++) {
            if (((Camera.mainCamera.transform.position - child[i].transform.position).sqrMagnitude) > 10000f && ((child[i]).name != "space")) {
                child[i].SetActive(false);
            }
            else if (((Camera.mainCamera.transform.position - child[i].transform.position).sqrMagnitude) < 10000f && ((child[i]).name != "space")) {
                child[i].SetActive(true);
            }
        }
        //world
        for (int i = 0; i < world.Length ; i++) {
            if (((Camera.mainCamera.transform.position - world[i].transform.position).sqrMagnitude) > 62500f ) {
                world[i].SetActive(false);
            }
            else if (((Camera.mainCamera.transform.position - world[i].transform.position).sqrMagnitude) < 62500f ) {
                world[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Collects only the floor pieces tagged sandyfloor that are active when Start runs.
    /// </summary>
    void GetObject() {
        world = GameObject.FindGameObjectsWithTag("sandyfloor");
    }
    /// <summary>
    /// Points the camera at cameraLookAt and eases it toward cposition in x and z at deltaTime * 5
    /// per frame, keeping its own height.
    /// </summary>
    void CameraAI() {
        camera.transform.LookAt(cameraLookAt);
        camera.transform.position = Vector3.Lerp(camera.transform.position, new Vector3(cposition.position.x, camera.transform.position.y, cposition.position.z), Time.deltaTime * 5);
    }
   

    /// <summary>
    /// Draws the resampled path with a blue sphere of radius 2 at each point, so uneven spacing
    /// shows in the editor.
    /// </summary>
    void OnDrawGizmos() {
        iTween.DrawPath(m_UniLenPath);

        Gizmos.color = Color.blue;
        //判斷路徑是否異常
        for (int i = 0; i < m_UniLenPath.Length; i++) {
           Gizmos.DrawWireSphere(m_UniLenPath[i], 2f);
        }

    }
    /// <summary>
    /// Counts frames within one-second windows; lastFPS adds 1 for the frame that closes the
    /// window.
    /// </summary>
    void FpsCount()
    {
        if (Time.timeSinceLevelLoad - timeA <= 1)
            fps++;
        else
        {
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }
    }
    #region ||cut scene||
    /*        event call            */

    //call this method for curScene animation
    private void cutScene() {//開頭動畫
        // Shrinks the cut-scene object to 0.45 scale over 1 s.
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 0.45, "y", 0.45, "time", 1, "easetype", iTween.EaseType.easeOutCubic));
    }
    //call this method for curScene animation
    private void cutSceneFinish() {//結束動畫
        // Grows the cut-scene object to 350 scale, then iTween calls destoryObj on this object
        // with it as the argument; the loading object is destroyed at once.
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 350, "y", 350, "time", 1, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "destoryObj", "onCompleteTarget", gameObject, "oncompleteparams", cutSceneObj));
        Destroy(loading);
    }
    //call this method in other event
    private void destoryObj(GameObject obj) {
        Destroy(obj);
    }

    /// <summary>
    /// Grants one life at each combo multiple of 25, once each: at combo 25 the state 1 equals 25 /
    /// 25, so life rises and the state becomes 2. Combo 0 never matches because the state is at
    /// least 1.
    /// </summary>
    private void lifeRecover() {
        if (AI_ScoreSystem.combo % 25 == 0 && lifeRecoverState == AI_ScoreSystem.combo / 25) {
            AI_ScoreSystem.life++;
            oldlife = AI_ScoreSystem.life;
            lifeRecoverState++;
            // The cap is 5: an extra life above 5 is undone and no icon is added.
            if (AI_ScoreSystem.life > 5) {
                AI_ScoreSystem.life = 5;
                oldlife = 5;
            }
            else {

                templife = Instantiate(newlife) as GameObject;
                templife.transform.parent = lifeMother.transform;
                templife.transform.localPosition = new Vector3(0.8f, 0.65f, 0);
                templife.name = "life" + AI_ScoreSystem.life;

                // The icon slides to x = 1.8 - 0.3 * life, so life 4 lands at 0.6 and life 5 at
                // 0.3, continuing the spacing lifeInit uses.
                iTween.MoveTo(templife, iTween.Hash("x", 1.8f - 0.3f * AI_ScoreSystem.life, "y", -0.8f, "time", 2.0f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
            }


        }
        // A combo back at 1 means a new streak, so the milestones restart from 25.
        if (AI_ScoreSystem.combo == 1) {
            lifeRecoverState = 1;
        }
    }
    #endregion
    #region ||life||

    /// <summary>
    /// Creates three life icons at local x 1.5, 1.2 and 0.9, named life1 to life3, matching the
    /// spacing used by lifeRecover.
    /// </summary>
    void lifeInit() {
        float tmp = 1.5f;
        for (int i = 1; i < 4; i++) {

            templife = Instantiate(newlife) as GameObject;
            templife.transform.parent = lifeMother.transform;
            templife.transform.localPosition = new Vector3(tmp, -0.8f, 0);
            templife.name = "life" + i;
            tmp -= 0.3f;
        }
    }
    #endregion // ||life||

    /// <summary>
    /// Decides which side of the current path point the look target is sampled on.
    /// </summary>
    public enum Direction {Forward,Reverse}
}
