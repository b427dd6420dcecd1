/*
 * Runs a single game as a small state machine. Touches, physics steps and player death all go
 * through SetState, which starts or stops the tweens with id "Obstacle" and raises OnLost on game
 * over. In NORMAL, each physics step moves the Player, kills it once it falls two units below the
 * fog height, keeps the fog plane under it and advances the AutoMap while it is grounded. The
 * orbital transposer and the sun are tweened between menu and game poses, and
 * currentFollowOffsetGame holds the offset each new tween starts from. PrepairChangeMap arms a map
 * change, which fires on the next landing.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MoreMountains.NiceVibrations;

public class GameManager : MonoSingleton<GameManager>
{
    public delegate void OnLostDelegate();
    /// <summary>
    /// Raised after End() when the state first becomes GAMEOVER; a null value means nobody is
    /// listening.
    /// </summary>
    public OnLostDelegate OnLost;

    public CinemachineVirtualCamera currentCamera;
    public CinemachineOrbitalTransposer cmTrans;
    public AutoMap autoMap;
    public GameObject playerPrefab;
    public Transform sun;
    public Transform fogPlane;
    public Material lockMaterial;
    public Material unlockMaterial;
    int headingBiasMenu = 90;
    Vector3 sunRotationMenu = new Vector3(130f, 0f, 0f);
    Vector3 sunRotationGame = new Vector3(45f, 45f, 0f);
    Vector3 followOffsetMenu = new Vector3(-20f, 20f, -20f);
    Vector3 followOffsetGame = new Vector3(-15f, 25f, -25f);
    Vector3 followOffsetGame_01 = new Vector3(15f, 25f, -25f);

    int headingBiasGame;
    /// <summary>
    /// Start point for every camera-offset tween. It is refreshed when a tween completes and reset
    /// by NewRun.
    /// </summary>
    Vector3 currentFollowOffsetGame;

    GameObject playerGO;
    Player player;
    int loopCount;
    PlayerManager playerMgr;

    /// <summary>
    /// Drops by Constants.GROUND_CUBE_OFFSET_Y on each UpdateFogLaneHeight call, and the player
    /// dies below this value minus 2.
    /// </summary>
    private float currentFogHeight;
    public Color fogPlaneMenuColor;
    bool isPrepairChangeMap;
    private float timeCount = 0;

    eGameState state;

    void Awake()
    {
        playerMgr = MonoSingleton<PlayerManager>.instance;
        // Expects the first pipeline component to be an orbital transposer; otherwise the as-cast
        // yields null.
        cmTrans = currentCamera.GetComponentPipeline()[0] as CinemachineOrbitalTransposer;
        Camera.main.depthTextureMode = DepthTextureMode.Depth;        
    }

    void Start()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus != Firebase.DependencyStatus.Available)
            {
                UnityEngine.Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });

        loopCount = 0;
        // Captures the offset set on the camera, so the first PlayeGame tween starts from it.
        currentFollowOffsetGame = cmTrans.m_FollowOffset;
        autoMap.SetGameMgr(this);

        sun.localEulerAngles = sunRotationMenu;
        fogPlane.transform.position = Vector3.zero;
        SetFogPlaneColor(fogPlaneMenuColor);
    }

    void FixedUpdate()
    {
        switch (state)
        {
            case eGameState.NORMAL:

                // Move returns true only on the step where the player lands after a jump, so an
                // armed map change waits for a landing.
                if (player.Move())
                {
                    if (isPrepairChangeMap)
                    {
                        MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                        ChangeMap();
                    }
                }
                
                // Example: with currentFogHeight at 0, the player dies once its y drops below -2.
                if(playerGO.transform.position.y < currentFogHeight - 2)
                {
                    player.Die();
                }

                fogPlane.position = new Vector3(playerGO.transform.position.x, fogPlane.position.y, playerGO.transform.position.z);

                // The map only advances while the player is grounded, so steps taken mid-jump
                // leave it untouched.
                if (player.isOnGround)
                autoMap.UpdateMap(playerGO.transform);

                break;
        }
    }

    public void Run()
    {
        SetState(eGameState.NORMAL);      
    }

    public void EndGame()
    {
        SetState(eGameState.GAMEOVER);
    }

    void SetState(eGameState state)
    {
        // A call with the current state is ignored, so OnLost fires once per game over.
        if (this.state == state)
        {
            return;
        }

        this.state = state;

        switch (state)
        {
            case eGameState.NORMAL:
                Time.timeScale = 1f;
                DOTween.Play("Obstacle");
                break;
            case eGameState.GAMEOVER:
                // Obstacle tweens are rewound and paused before the listeners run.
                End();
                if (OnLost != null)
                {
                    OnLost();
                }
                break;
        }
    }

    public void CreatePlayer()
    {
        playerGO = playerMgr.SpawnMain();
        player = playerGO.GetComponent<Player>();
        player.Reset(new Vector3(0f, 1.5f, 0f));
        player.SetGameMgr(this);
        currentCamera.m_Follow = playerGO.transform;
        currentCamera.m_LookAt = playerGO.transform;
    }

    public void RemovePlayer()
    {
        playerMgr.DeSpawnMain();
    }

    public void ResetPlayer()
    {
        player.Reset(new Vector3(0f, 1.5f, 0f));
    }

    public void End()
    {
        // Restart followed by Pause leaves every "Obstacle" tween stopped at its start.
        DOTween.Restart("Obstacle");
        DOTween.Pause("Obstacle");
        MonoSingleton<GSocialManager>.instance.SaveScreenShot(null);
    }

    public void Clear()
    {
        MonoSingleton<GPoolManager>.instance.DespawnEverything();
    }

    public void NewRun()
    {
        DOTween.PauseAll();
        // Assigned directly instead of through SetState, so no state side effects run, and
        // TouchHandler ignores input until Continue or PlayeGame.
        state = eGameState.NONE;
        autoMap.ResetPositionOfArrCube();
        cmTrans.m_Heading.m_HeadingBias = headingBiasMenu;
        cmTrans.m_FollowOffset = followOffsetMenu;
        currentFollowOffsetGame = cmTrans.m_FollowOffset;
        sun.localEulerAngles = sunRotationMenu;
        isPrepairChangeMap = false;
        currentFogHeight = 0f;
        TweenFogLanePosY();


        fogPlane.transform.position = Vector3.zero;
        SetFogPlaneColor(fogPlaneMenuColor);
    }

    public void Continue()
    {
        // Places the player one unit above the map's chosen cell, facing the map's direction; the
        // run resumes on the next touch.
        player.Reset(autoMap.PositionToputPlayer() + Vector3.up, autoMap.DirectionForPlayer());
        SetState(eGameState.TOUCHTOPLAY);
    }

    public void TouchHandler()
    {
        if (state == eGameState.NONE)
        {
            return;
        }

        switch (state)
        {
            case eGameState.NORMAL:
                player.ChangeDirection();
                break;

            case eGameState.TOUCHTOPLAY:
                SetState(eGameState.NORMAL);
                break;
        }
    }


    public void PlayeGame()
    {
        SetState(eGameState.NORMAL);

        // One-second tween that moves the camera offset, the heading bias and the sun from menu
        // values to game values.
        DOTween.To((percent) =>
        {
            cmTrans.m_FollowOffset = Vector3.Lerp(currentFollowOffsetGame, followOffsetGame, percent);
            cmTrans.m_Heading.m_HeadingBias = Mathf.Lerp(headingBiasMenu, headingBiasGame, percent);
            sun.localEulerAngles = Vector3.Lerp(sunRotationMenu, sunRotationGame, percent);

        }, 0, 1, 1).OnComplete(() =>
        {
            currentFollowOffsetGame = cmTrans.m_FollowOffset;
        });

        autoMap.InitCurrentMap();          
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void ChangeView()
    {
        loopCount += 1;
        // Odd counts tween to followOffsetGame_01 and even counts back to followOffsetGame, so the
        // first map change picks _01.
        switch (loopCount % 2)
        {
            case 0:
                DOTween.To((percent) =>
                {
                    cmTrans.m_FollowOffset = Vector3.Lerp(currentFollowOffsetGame, followOffsetGame, percent);

                }, 0, 1, Constants.CHANGE_VIEW_DURATION).OnComplete(() =>
                {
                    currentFollowOffsetGame = cmTrans.m_FollowOffset;
                });
                break;
            case 1:
                DOTween.To((percent) =>
                {
                    cmTrans.m_FollowOffset = Vector3.Lerp(currentFollowOffsetGame, followOffsetGame_01, percent);

                }, 0, 1, Constants.CHANGE_VIEW_DURATION).OnComplete(() =>
                {
                    currentFollowOffsetGame = cmTrans.m_FollowOffset;
                });
                break;

        }
    }

    public void SetFogPlaneColor(Color c)
    {
        // Tweens the _TintColor property of the first child MeshRenderer's material over 0.5 s.
        fogPlane.GetComponentInChildren<MeshRenderer>().material.DOColor(c, "_TintColor", 0.5f);
    }

    public void PrepairChangeMap()
    {
        isPrepairChangeMap = true;
    }

    public void ChangeMap()
    {        
        // Cleared first, so the next landing does not trigger another change.
        isPrepairChangeMap = false;
        ChangeView();
        autoMap.InitCurrentMap();
    }

    public void UpdateFogLaneHeight()
    {
        currentFogHeight -= Constants.GROUND_CUBE_OFFSET_Y;
        TweenFogLanePosY();
    }

    public void TweenFogLanePosY()
    {
        fogPlane.DOMoveY(currentFogHeight, 0.5f);
    }
}
