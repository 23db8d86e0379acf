/*
 * Runs one rhythm-runner stage: the character orbits the world origin, and the player switches
 * among three lanes, jumps and attacks by keys, clicks, swipes or touches, while the shared
 * AI_ScoreSystem statics are turned into score, reach and lives. Awake and Start schedule the
 * intro. The cut-scene scales in at 0.5 s, notes are looked up at 0.5 s, and the cut-scene scales
 * out at 1.5 s. Also at 1.5 s, gameStart starts the music and sets gstart, so Update begins its
 * per-frame chain. The static ink and ending flags are written by other behaviours and read here
 * each frame.
 */
using UnityEngine;

public class AI_Level02 : MonoBehaviour {
    /// <summary>
    /// The floor raycast hits only physics layer 11.
    /// </summary>
    int layerMask = 1 << 11;
    /// <summary>
    /// Rotation rate in degrees per second used once ending is set; it starts at the normal running
    /// rate and is eased to zero in DetectKeysAndMove.
    /// </summary>
    float angle = -58.125f;
    /// <summary>
    /// Added to ySpeed per second; since ySpeed is applied per frame, at 30 fps gravity adds about
    /// 0.093 units of fall each frame.
    /// </summary>
    public float gravity = 2.8f;
    /// <summary>
    /// Upward kick subtracted from ySpeed per jump: 0.85 units of rise in the first frame,
    /// cancelled by gravity after about nine frames at 30 fps.
    /// </summary>
    public float jumpForce = 0.85f;
    /// <summary>
    /// False until gameStart runs 1.5 s after Start; Update skips all play logic until then.
    /// </summary>
    private bool gstart;
    /// <summary>
    /// Set when the pause menu paused the music, so BackgroundPause resumes bgm only after such a
    /// pause.
    /// </summary>
    private bool pauseState;
    public GameObject cutSceneObj;
    public GameObject loading;
    public AudioSource bgm;
    public AudioSource vocal;
    public Transform cameraLookAt;
    public GameObject camera;
    public Transform cposition;
    /// <summary>
    /// Downward speed in units per frame; negative while rising, zeroed on landing.
    /// </summary>
    private float ySpeed;
    /// <summary>
    /// Last floor point found by the raycast; it stays unchanged on frames where the ray hits
    /// nothing.
    /// </summary>
    private Vector3 floorPosition;
    public GameObject player;
    private RaycastHit hit;
    public Transform character;
    public Transform girlPosition;
    public GameObject weapon;
    /// <summary>
    /// Swipe vector in pixels from the last mouse press to its release; it is kept until a swipe
    /// rule consumes it or the next release overwrites it.
    /// </summary>
    Vector2 gestrue;
    float dx;
    float dx2;
    float dy;
    float dy2;
    public GameObject[] inks;
    /// <summary>
    /// Raised by AI_inkTrigger and reset in Start; each flag drives one splash in inkState.
    /// </summary>
    public static bool inkState1;
    public static bool inkState2;
    public static bool inkState3;
    /// <summary>
    /// 1 while airborne after jump, 0 once the player lands; it blocks new jumps and desktop click
    /// attacks in mid-air.
    /// </summary>
    public static uint jumpState = 0;
    /// <summary>
    /// Lane 1 to 3, starting in the middle; left turns lower it, right turns raise it, and Player
    /// maps it to a local x target.
    /// </summary>
    int state = 2;
    public GameObject hurtplane;
    GameObject newplane;
    public GameObject GUICamera;
    /// <summary>
    /// Note objects indexed by their spawn number, filled by GetObject and scanned by rendercheck.
    /// </summary>
    public static GameObject[] child;
    GameObject[] world;
    /// <summary>
    /// Life count from the last check; a lower AI_ScoreSystem.life counts as a hit and spawns a
    /// hurt plane.
    /// </summary>
    int oldlife = 3;
    private string pathname = "path";
    public static bool ending;
    Vector3[] path;
    /// <summary>
    /// Fraction along the ending camera path, advanced at 0.4 per second until it reaches 0.9.
    /// </summary>
    public float proccess;
    public GameObject lookTarget;
    /// <summary>
    /// Which multiple of 25 combo grants the next life: 1 means 25, 2 means 50.
    /// </summary>
    int lifeRecoverState = 1;
    public GameObject newlife;
    GameObject templife;
    public GameObject lifeMother;
    public GameObject lifeobj;
    /// <summary>
    /// Divisor for reach: 2.17 on hard, 2.04 otherwise; times 100 it gives the notesum set in
    /// Start.
    /// </summary>
    float noteCount;

    void Awake() {
        ending = false;
        // Jump height depends on the frame rate because ySpeed is applied once per frame; 30 fps
        // fixes that step.
        Application.targetFrameRate = 30;
        // The cut-scene overlay scales in at 0.5 s and out at 1.5 s.
        Invoke("cutScene", 0.5f);
        Invoke("cutSceneFinish", 1.5f);
        AI_GUIpauseMenu.isPause = false;

        // The music must stay silent until gameStart plays it.
        if (bgm.isPlaying) {
            bgm.Pause();
        }
    }

    void Start() {
        // With a divisor of 2.17, 217 counted hits give a reach of 100.
        if (PlayerPrefs.GetInt("isHard") == 1) {
            noteCount = 2.17f;
        } else {
            noteCount =2.04f;
        }
        PlayerPrefs.SetInt("Current", 2);
        inkState1 = false;
        inkState2 = false;
        inkState3 = false;
        Application.targetFrameRate = 30;
        SetScoreZero();
        // Delayed so the notes spawned and named by AI_noteCreater in its Start exist before the
        // lookup.
        Invoke("GetObject", 0.5f);
        // Culling runs every 2 s from 1 s onward, after GetObject has filled child and world.
        InvokeRepeating("rendercheck", 1, 2);
        path = iTweenPath.GetPath(pathname);
        Invoke("gameStart", 1.5f);
        lifeInit();
        // GetObject overwrites this with the real spawned count 0.5 s later.
        AI_ScoreSystem.notesum = (int)(noteCount * 100);
    }

    void Update() {
        // L toggles the life display at any time, even before the start.
        if (Input.GetKeyDown(KeyCode.L)) {
            lifeobj.SetActive(!lifeobj.activeSelf);
        }
        if (gstart == true) {
            DetectKeysAndMove();
            Player();
            inkState(inks, inkState1, inkState2, inkState3);
            ScoreSystem();
            BackgroundPause();

            // The weapon shows only while an attack plays; once Run resumes, it is hidden.
            if (player.animation.IsPlaying("Run")) {
                weapon.SetActive(false);
            }
            // The ending flag, set by AI_Level02Ending's trigger, switches the camera to the path
            // flight.
            if (ending)
                endingAnimation();
            lifeRecover();
        }
    }

    void LateUpdate() {

    }

    void ScoreSystem() {
        // Score is note points plus hit points plus 200 per max combo plus reach. For example,
        // notescore 5000, hitscore 1000, maxcombo 30 and 100 counted hits on easy give
        // 5000+1000+6000+49 = 12049. maxcombo is refreshed below, so this uses the previous
        // frame's value.
        AI_ScoreSystem.score = AI_ScoreSystem.notescore + AI_ScoreSystem.hitscore + (AI_ScoreSystem.maxcombo * 200) + (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        AI_ScoreSystem.reach = (int)((AI_ScoreSystem.notecount + AI_ScoreSystem.hitcount) / noteCount);
        if (AI_ScoreSystem.combo > AI_ScoreSystem.maxcombo) {
            AI_ScoreSystem.maxcombo = AI_ScoreSystem.combo;
        }
        if (AI_ScoreSystem.life < oldlife) {
            // The hurt plane appears 5 units along z from the GUI camera and is parented to it, so
            // it moves with the camera.
            newplane = (GameObject)Instantiate(hurtplane, new Vector3(GUICamera.transform.position.x, GUICamera.transform.position.y, GUICamera.transform.position.z + 5), hurtplane.transform.rotation);
            newplane.transform.parent = GUICamera.transform;
            oldlife = AI_ScoreSystem.life;
        }
        // Zero lives ends the stage at once on the Result scene.
        if (AI_ScoreSystem.life == 0) {
            Application.LoadLevel("Result");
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
        AI_ScoreSystem.notesum = 0;
    }

    void BackgroundPause() {
        if (AI_GUIpauseMenu.isPause == true) {
            bgm.Pause();
            pauseState = true;
        }
        // Resumes only after a pause recorded by pauseState.
        if (AI_GUIpauseMenu.isPause == false && bgm.isPlaying == false && pauseState) {
            bgm.Play();
            pauseState = false;
        }
    }

    void jump() {
        ySpeed -= jumpForce;
        player.animation.CrossFade("Jump", 0.1f);
        player.animation.CrossFadeQueued("Run", 0.1f);
        jumpState = 1;
    }

    void DetectKeysAndMove()
	{
        if (Input.GetKeyDown(KeyCode.Z)) {
            // Z lifts the character 100 units straight up.
            character.transform.position = new Vector3(character.transform.position.x, character.transform.position.y + 100, character.transform.position.z);
        }
        if (!AI_GUIpauseMenu.isPause && !ending) {
            // Normal running orbits the world origin at 58.125 degrees per second; it halts while
            // paused or once ending is set.
            character.transform.RotateAround(Vector3.zero, Vector3.up, -58.125f * Time.deltaTime);
        }
        if (!AI_GUIpauseMenu.isPause) {
            character.transform.RotateAround(Vector3.zero, Vector3.up, 0 * Time.deltaTime);
        }
        if (ending) {
            // After the ending the orbit slows: angle rises by 58 per second from -58.125, so it
            // stops after about one second and is clamped to 0 on the frame after it turns
            // positive.
            character.transform.RotateAround(Vector3.zero, Vector3.up, angle * Time.deltaTime);
            if (angle < 0) {
                angle += 58 * Time.deltaTime;
            } else if (angle > 0) {
                angle = 0;
            }
        }
        // Desktop click attack: only a release within 5 pixels of the press point, made while on
        // the ground, counts as a click rather than a swipe.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
            if (Input.GetMouseButtonUp(0) && jumpState == 0 && Mathf.Abs(Input.mousePosition.x - dx) < 5 && Mathf.Abs(Input.mousePosition.y - dy) < 5) {
                player.animation.CrossFade("Attack", 0.001f);
                player.animation.CrossFadeQueued("Run", 0.001f);
                if (player.animation.IsPlaying("Attack")) {
                    weapon.SetActive(true);
                }
            }
        }
        // On Android and iOS any new first touch attacks, with no ground or distance check.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            if (Input.touchCount > 0) {
                if (Input.GetTouch(0).phase == TouchPhase.Began) {
                    player.animation.CrossFade("Attack", 0.001f);
                    player.animation.CrossFadeQueued("Run", 0.001f);
                    if (player.animation.IsPlaying("Attack")) {
                        weapon.SetActive(true);
                    }
                }
            }
        }

        // The press position feeds both the click test above and the swipe vector below; on
        // release, the click test reads a press stored on an earlier frame.
        if (Input.GetMouseButtonDown(0)) {
            dx = Input.mousePosition.x;
            dy = Input.mousePosition.y;

        }

        if (Input.GetMouseButtonUp(0)) {
            dx2 = Input.mousePosition.x;
            dy2 = Input.mousePosition.y;
            gestrue.x = dx2 - dx;
            gestrue.y = dy2 - dy;
        }

        // A horizontal swipe wider than 120 px that is more horizontal than vertical changes lane.
        // For example, press (100,100) and release (300,150) give (200,50), which moves one lane
        // right. The lane stays within 1..3.
        if (gestrue.x < -120 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x)) {
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1) {
                state--;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);

        }
        if (gestrue.x > 120 && Mathf.Abs(gestrue.y) < Mathf.Abs(gestrue.x)) {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3) {
                state++;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
            gestrue = new Vector2(0, 0);
        }

        // Downward swipes over 120 px are discarded without any action.
        if (gestrue.y < -120) {
            gestrue = new Vector2(0, 0);
        }

        // An upward swipe over 70 px that is more vertical than horizontal jumps; if made in the
        // air it is kept and fires on the first grounded frame, unless a new release replaces it.
        if (gestrue.y > 70 && jumpState == 0 && Mathf.Abs(gestrue.y) > Mathf.Abs(gestrue.x)) {
            jump();
            gestrue = new Vector2(0, 0);
        }

        if (Input.GetKeyDown(KeyCode.W) && jumpState == 0) {
            jump();
        }
        if (Input.GetKeyDown(KeyCode.S)) {
            player.animation.CrossFade("Attack", 0.05f);
            player.animation.CrossFadeQueued("Run", 0.05f);
            if (player.animation.IsPlaying("Attack")) {
                weapon.SetActive(true);
            }
        }
        if (Input.GetMouseButtonUp(1)) {
            player.animation.CrossFade("Attack_S", 0.001f);
            player.animation.CrossFadeQueued("Run", 0.001f);
            if (player.animation.IsPlaying("Attack_S")) {
                weapon.SetActive(true);
            }
        }

        // Arrow keys change lane and also hide the weapon at once; A and D below change lane
        // without hiding it.
        if (Input.GetKeyDown("left")) {
            player.animation.CrossFade("TurnL", 0.08f);
            weapon.SetActive(false);
            if (state > 1) {
                state--;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
        }
        if (Input.GetKeyDown("right")) {
            player.animation.CrossFade("TurnR", 0.08f);
            weapon.SetActive(false);
            if (state < 3) {
                state++;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            player.animation.CrossFade("TurnL", 0.08f);
            if (state > 1) {
                state--;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
        }
        if (Input.GetKeyDown(KeyCode.D)) {
            player.animation.CrossFade("TurnR", 0.08f);
            if (state < 3) {
                state++;
            }
            player.animation.CrossFadeQueued("Run", 0.2f);
        }

        // The ray starts 2 units above the player and reaches 50 units down, so floors up to 48
        // units below the player are found.
        if (Physics.Raycast(new Vector3(player.transform.position.x, player.transform.position.y + 2, player.transform.position.z), -Vector3.up, out hit, 50, layerMask)) {
            floorPosition = hit.point;
        }
        // Gravity accumulates into ySpeed, which is then applied as this frame's drop.
        ySpeed += gravity * Time.deltaTime;
        player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y - ySpeed, player.transform.position.z);
        // Landing: falling below the floor snaps the player to it and resets speed and jump state.
        if (player.transform.position.y < floorPosition.y) {
            ySpeed = 0;
            jumpState = 0;
            player.transform.position = new Vector3(player.transform.position.x, floorPosition.y, player.transform.position.z);
        }
        // Keeps girlPosition at floor height whatever the player's jump.
        girlPosition.position = new Vector3(girlPosition.position.x, floorPosition.y, girlPosition.position.z);
    }

    void Player() {
        // Each frame closes dt*10 of the gap to the lane's x, about a third at 30 fps, so lane
        // changes ease in. y is kept and z is forced to 0, and a state outside 1..3 leaves the
        // position alone.
        switch (state) {
            case 1:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(-4.4f, player.transform.localPosition.y, 0), Time.deltaTime * 10);
                break;
            case 2:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(1.6f, player.transform.localPosition.y, 0), Time.deltaTime * 10);
                break;
            case 3:
                player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(7.6f, player.transform.localPosition.y, 0), Time.deltaTime * 10);
                break;
        }
    }

    /// <summary>
    /// Slides each ink splash in while its flag is raised and out when lowered; Level07 moves its
    /// splashes the same way.
    /// </summary>
    public static void inkState(GameObject[] inks, bool ink1, bool ink2, bool ink3) {
        // Called every frame; inks needs at least three entries, and each target is a local
        // position reached over about one second.
        if (ink1 == false) {
            iTween.MoveUpdate(inks[0], iTween.Hash("x", 1.1f, "y", 1.7f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        } else {
            iTween.MoveUpdate(inks[0], iTween.Hash("x", 0.05f, "y", 0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        }
        if (ink2 == false) {
            iTween.MoveUpdate(inks[1], iTween.Hash("x", 2.2f, "y", -1.6f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        } else {
            iTween.MoveUpdate(inks[1], iTween.Hash("x", 0.8f, "y", -0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        }
        if (ink3 == false) {
            iTween.MoveUpdate(inks[2], iTween.Hash("x", -2.7f, "y", 0.17f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        } else {
            iTween.MoveUpdate(inks[2], iTween.Hash("x", -0.95f, "y", -0.56f, "time", 1, "easetype", iTween.EaseType.easeInBack, "islocal", true));
        }
    }

    void GetObject() {
        // Floors tagged sandyfloor are cached for rendercheck.
        world = GameObject.FindGameObjectsWithTag("sandyfloor");
        child = new GameObject[AI_noteCreater.notecount];
        // Looks up each note as Notes/ followed by its index, matching the names AI_noteCreater
        // gave them.
        for (int i = 0; i < AI_noteCreater.notecount; i++) {
            child[i] = GameObject.Find("Notes/" + i);
        }
        // notesum becomes the spawned count, replacing the difficulty-based value from Start.
        AI_ScoreSystem.notesum = AI_noteCreater.notecount;
    }

    void rendercheck() {
        // Notes more than 24 units above or below the player are hidden and closer ones shown; at
        // exactly 24 the state is left as is. Objects named space are never toggled.
        for (int i = 0; i < AI_noteCreater.notecount; i++) {
            if (Mathf.Abs(player.transform.position.y - child[i].transform.position.y) > 24 && child[i].name != "space") {
                child[i].SetActive(false);
            } else if (Mathf.Abs(player.transform.position.y - child[i].transform.position.y) < 24 && child[i].name != "space") {
                child[i].SetActive(true);
            }
        }
        // Floors use a wider 48-unit band.
        for (int i = 0; i < world.Length; i++) {
            if (Mathf.Abs(player.transform.position.y - world[i].transform.position.y) > 48) {
                world[i].SetActive(false);
            } else if (Mathf.Abs(player.transform.position.y - world[i].transform.position.y) < 48) {
                world[i].SetActive(true);
            }
        }
    }

    void endingAnimation() {
        // The camera looks at the target, then sits at fraction proccess of the path; at 0.4 per
        // second it reaches 0.9 in about 2.25 s and holds there.
        camera.transform.LookAt(lookTarget.transform.position);
        iTween.PutOnPath(camera, path, proccess);
        if (proccess < 0.9f) {
            proccess += 0.4f * Time.deltaTime;
        }
    }

    void gameStart() {
        bgm.Play();
        gstart = true;
    }

    void cutScene() {
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 0.45, "y", 0.45, "time", 1, "easetype", iTween.EaseType.easeOutCubic));
    }

    void cutSceneFinish() {
        // Scales the overlay up to 350 over 1 s, then iTween calls destoryObj on this object with
        // the overlay as its argument; the loading object is removed at once.
        iTween.ScaleTo(cutSceneObj, iTween.Hash("x", 350, "y", 350, "time", 1, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "destoryObj", "onCompleteTarget", this.gameObject, "oncompleteparams", cutSceneObj));
        Destroy(loading);
    }

    void destoryObj(GameObject obj) {
        Destroy(obj);
    }

    void lifeRecover() {
        // Grants a life when combo reaches 25 times lifeRecoverState. For example, combo 25 with
        // state 1 adds a life and sets state 2, so the next grant waits for combo 50. Combo 0
        // never matches because the state is at least 1.
        if (AI_ScoreSystem.combo % 25 == 0 && lifeRecoverState == AI_ScoreSystem.combo / 25) {
            AI_ScoreSystem.life++;
            // Syncing oldlife keeps the next loss detectable: otherwise a drop from 4 back to 3
            // would not count as below the old 3.
            oldlife = AI_ScoreSystem.life;
            lifeRecoverState = lifeRecoverState + 1;
            // Lives cap at 5, and at the cap no icon is added.
            if (AI_ScoreSystem.life > 5) {
                AI_ScoreSystem.life = 5;
                oldlife = 5;
            } else {
                templife = Instantiate(newlife) as GameObject;
                templife.transform.parent = lifeMother.transform;
                templife.transform.localPosition = new Vector3(0.8f, 0.65f, 0);
                templife.name = "life" + AI_ScoreSystem.life;
                // The new icon flies from (0.8, 0.65) to x = 1.8 - 0.3 * life; for example, life 4
                // lands at 0.6, next to the three icons from lifeInit.
                iTween.MoveTo(templife, iTween.Hash("x", 1.8f - 0.3f * AI_ScoreSystem.life, "y", -0.8f, "time", 2f, "easetype", iTween.EaseType.easeInExpo, "islocal", true));
            }
        }
        // A combo of 1 means a new streak, so grants restart from 25.
        if (AI_ScoreSystem.combo == 1) {
            lifeRecoverState = 1;
        }
    }

    void lifeInit() {
        float lifeX = 1.5f;
        // Places icons life1 to life3 at x 1.5, 1.2 and 0.9, the same 1.8 - 0.3 * life slots
        // lifeRecover uses.
        for (int i = 1; i < 4; i++) {
            templife = Instantiate(newlife) as GameObject;
            templife.transform.parent = lifeMother.transform;
            templife.transform.localPosition = new Vector3(lifeX, -0.8f, 0);
            templife.name = "life" + i;
            lifeX -= 0.3f;
        }
    }
}
