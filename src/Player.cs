/*
 * Moves a character at a fixed speed along world forward or world right, and uses four downward
 * raycasts to decide whether it is grounded. GameManager calls Move on each physics step. Move
 * tracks air time to fire the air action, to detect landings, to kill the player after 1.5 s in
 * the air, and to drop a trail cube every distanceToSpawnCube units. Turns, deaths and landings
 * spawn pooled effect objects through virtual hooks, which subclasses override to change or
 * silence effects. SetGameMgr must run before Die, because Die reports the end of the game to
 * GameManager.
 */
using UnityEngine;
using DG.Tweening;
using MoreMountains.NiceVibrations;

public class Player : MonoBehaviour
{
    public LayerMask layerMask;
    [SerializeField] protected Transform child;
    /// <summary>
    /// Prefabs spawned from the pool for the trail, landing, death and turn effects.
    /// </summary>
    public GameObject cubeOnMoving, cubeOnLanding, cubeOnDie, cubeOnTurning;
    /// <summary>
    /// When true, the model snaps to its new heading instead of rotating over 0.2 s.
    /// </summary>
    public bool flashTurn;

    /// <summary>
    /// Set on the first Move of a life so OnStartToRunAction runs once; only Die clears it.
    /// </summary>
    bool isStarted;
    protected bool isAlive;
    protected bool isPerformOnairAction;

    protected float speed;
    protected float distFromGround;
    protected float deltaDistance;
    protected float onAirTime;
    /// <summary>
    /// Ground distance between trail cubes; Player11 raises it in Init.
    /// </summary>
    protected float distanceToSpawnCube = 0.8f;


    protected Renderer _renderer;
    protected Vector3 direction;

    protected GameManager gameMgr;
    protected Rigidbody rig;

    public bool isOnGround { get; set; }

    protected void Start()
    {
        deltaDistance = 0f;
        onAirTime = 0f;
        isAlive = true;
        isOnGround = false;
        isPerformOnairAction = false;

        distFromGround = Constants.DISTANCE_FROM_GROUND;
        direction = transform.forward;
        speed = Constants.DEFAULT_PLAYER_SPEED;

        // Runs after the defaults above, so subclasses can override them.
        Init();
    }

    public void OnStoreDisplay()
    {
        // All position axes are frozen so the model stays in place while displayed.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;

        OnStoreAction();
    }

    public void Reset(Vector3 pos, bool isForwardDir = true)
    {
        // X and Z are frozen, so only gravity moves the body; horizontal motion comes from
        // Translate in Move.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

        transform.position = pos;

        gameObject.SetActive(true);

        child.eulerAngles = new Vector3(0f, 0f, 0f);
        transform.localEulerAngles = new Vector3(0f, 0f, 0f);

        transform.localScale = Vector3.one;
        direction = transform.forward;
        deltaDistance = 0f;
        onAirTime = 0f;
        isAlive = true;
        isOnGround = false;
        isPerformOnairAction = false;

        // Passing false for isForwardDir starts the player heading along world right.
        if (!isForwardDir)
        {
            direction = Vector3.right;
        }
        else
        {
            direction = Vector3.forward;
        }

        UpdateDirectionOfChild();
    }

    public void ChangeDirection()
    {
        // Turns are accepted only on the ground, and each accepted turn adds one point.
        if (!isOnGround)
            return;

        // Direction toggles between exactly two axes, world forward and world right.
        direction = direction == Vector3.forward ? Vector3.right : Vector3.forward;
        Turn();
        MMVibrationManager.Haptic(HapticTypes.LightImpact);
        MonoSingleton<PlayerManager>.instance.IncreaseScore(1);
    }

    public bool Move()
    {
        bool isLanded = false;

        if (!isAlive)
        {
            return isLanded;
        }

        if (!isStarted)
        {
            isStarted = true;
            OnStartToRunAction();
        }

        // Movement continues whether or not the player is grounded, so it keeps travelling through
        // a jump.
        isOnGround = IsOnGround();
        {
            float distance = speed * Time.deltaTime;
            // deltaDistance also grows in the air, so the first grounded step after a long jump
            // usually spawns a trail cube.
            deltaDistance += distance;
            transform.Translate(direction * distance);
        }

        if (!isOnGround)
        {
            onAirTime += Time.deltaTime;

            // Example: at 0.06 s in the air the air action fires once, and it can fire again only
            // after touching ground.
            if (!isPerformOnairAction && onAirTime > 0.05f)
            {
                isPerformOnairAction = true;
                OnAirAction();
            }

            // Staying in the air for 1.5 s counts as falling off.
            if (onAirTime >= 1.5f)
            {
                Die();
            }
        }
        else
        {
            isPerformOnairAction = false;

            // Gaps shorter than 0.2 s, such as between cubes, do not count as a landing.
            if(onAirTime > 0.2f)
            {
                Land();
                isLanded = true;
            }

            if (deltaDistance > distanceToSpawnCube)
            {
                SpawnCubeOnMoving();
                deltaDistance = 0f;
            }

            onAirTime = 0f;
        }
        return isLanded;
    }

    bool IsOnGround()
    {
        // Any hit counts. The rays start 0.5 units to each side on X and Z, reach distFromGround
        // downward and test only against layerMask.
        return (
                    Physics.Raycast(transform.position - Vector3.right * 0.5f, -Vector3.up, distFromGround, layerMask)
                    || Physics.Raycast(transform.position - Vector3.left * 0.5f, -Vector3.up, distFromGround, layerMask)
                    || Physics.Raycast(transform.position - Vector3.forward * 0.5f, -Vector3.up, distFromGround, layerMask)
                    || Physics.Raycast(transform.position - Vector3.back * 0.5f, -Vector3.up, distFromGround, layerMask)
               );
    }

    public virtual void Turn()
    {
        if (!flashTurn)
        {
            // The model faces 90° about Y when direction is not the body's forward, and 0°
            // otherwise.
            if (direction != transform.forward)
            {
                child.DORotate(new Vector3(0f, 90f, 0f), 0.2f);
            }
            else
            {
                child.DORotate(new Vector3(0f, 0f, 0f), 0.2f);
            }
        }
        else
        {
            if (direction != transform.forward)
            {
                child.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
            }
            else
            {
                child.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
        }

        OnTurnAction();
    }

    public virtual void Land()
    {
        SpawnCubeOnLanding();
    }

    public virtual void OnStoreAction()
    {

    }
    public virtual void OnStartToRunAction()
    {

    }

    public virtual void Die()
    {
        MMVibrationManager.Haptic(HapticTypes.MediumImpact);
        // Deactivated first, so the player disappears before the death effect and game over run.
        gameObject.SetActive(false);
        isAlive = false;
        SpawnCubeOnDie();
        // Puts GameManager into GAMEOVER, which raises OnLost.
        gameMgr.EndGame();

        // Cleared so that the next Move after a reset runs OnStartToRunAction again.
        isStarted = false;
    }

    public virtual void SpawnCubeOnTurning()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnTurning);
        go.transform.localScale = Vector3.one;
        go.transform.position = transform.position;
        go.transform.localEulerAngles = Vector3.zero;
    }

    public virtual void SpawnCubeOnLanding()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnLanding);
            // Scale ranges from 0.1 to 0.5: a random value floored at 0.2, then halved.
            go.transform.localScale = Vector3.one * Mathf.Max(Random.value, 0.2f)*0.5f;
            go.transform.position = transform.position;
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 10;
        }
    }

    public virtual void SpawnCubeOnDie()
    {
        for (int i = 0; i < 5; i++)
        {
            var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnDie);
            go.transform.localScale = Vector3.one;
            go.transform.position = transform.position;            
            go.GetComponent<Rigidbody>().velocity = Random.onUnitSphere * 10;

            go.GetComponent<Rigidbody>().AddTorque(0f, 100f, 200f);
        }
    }

    public virtual void SpawnCubeOnMoving()
    {
        var go = MonoSingleton<GPoolManager>.instance.Spawn(cubeOnMoving);
        go.transform.localScale = Vector3.one;
        // Placed 0.1 units behind the player along its heading.
        go.transform.position = transform.position - direction * 0.1f;
        go.transform.localEulerAngles = Vector3.zero;
    }

    public virtual void OnAirAction()
    {

    }

    public virtual void OnTurnAction()
    {
        SpawnCubeOnTurning();
    }

    public virtual void Init()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        // Only the first obstacle hit counts, because isAlive blocks later ones.
        if (collision.gameObject.tag == "Obstacle" && isAlive)
        {
            collision.gameObject.transform.DOShakeScale(0.5f, 1, 10, 90); //vibration for obstacle
            Die();
        }
    }

    /// <summary>
    /// Snaps the model to match direction without a tween; used by Reset.
    /// </summary>
    void UpdateDirectionOfChild()
    {
        if (direction != transform.forward)
        {
            child.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            child.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    public void SetGameMgr(GameManager gameMgr)
    {
        this.gameMgr = gameMgr;
    }

    /// <summary>
    /// Applies GameManager's unlock or lock material to every child MeshRenderer, including
    /// inactive ones.
    /// </summary>
    public void SetUnLockMaterial(bool isUnLock)
    {
        if (isUnLock)
        {
            MeshRenderer[] childMeshRenderer = GetComponentsInChildren<MeshRenderer>(true);
            foreach (MeshRenderer m in childMeshRenderer)
            {
                m.material = MonoSingleton<GameManager>.instance.unlockMaterial;
            }
        }
        else
        {
            MeshRenderer[] childMeshRenderer = GetComponentsInChildren<MeshRenderer>(true);
            foreach (MeshRenderer m in childMeshRenderer)
            {
                m.material = MonoSingleton<GameManager>.instance.lockMaterial;
            }
        }
    }
}
