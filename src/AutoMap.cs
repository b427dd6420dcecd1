/*
 * Generates an endless path from a fixed ring of pooled ground tiles. Start lays the tiles in a
 * straight line along +z. When UpdateMap finds the player more than 15 units from the oldest tile,
 * PreUpdateNearestCube picks the next path position (a gap, a forward step or a right turn) and
 * may place obstacles. UpdateNearestCube then replaces that oldest tile with a new one at the
 * chosen position. Every so many tiles the theme advances through maps and GameManager is told, so
 * SetGameMgr has to run before InitCurrentMap or PreUpdateNearestCube, which dereference gameMgr.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class AutoMap : MonoBehaviour
{
    /// <summary>
    /// World position of the first tile; the initial line extends from here along +z.
    /// </summary>
    public Vector3 startPos;
    public Map[] maps;
    public GameObject gem;
    public GameObject tutText;
    private GameObject[] groundCubes;
    private int maxCube;
    /// <summary>
    /// Ring index of the oldest tile, the next one to be recycled and the one the player is
    /// measured against.
    /// </summary>
    private int currentNearestCube = 0;
    /// <summary>
    /// Position of the newest tile; each new tile position is derived from it.
    /// </summary>
    private Vector3 farestCubePos;
    private float groundCubeWidth;
    /// <summary>
    /// Direction changes so far; while zero, the gap and crossing branches cannot run.
    /// </summary>
    private int turnCount = 0;
    private int count = 0;
    /// <summary>
    /// Theme switches so far; also selects the entry animation of new tiles.
    /// </summary>
    private int loopCount = 0;
    /// <summary>
    /// True while the path heads along +z, false while it heads along +x.
    /// </summary>
    private bool isForward;
    private int currentMap = 0;
    /// <summary>
    /// Set on a theme switch and cleared only when a gap is made, so a switch forces a gap as soon
    /// as the gap conditions allow.
    /// </summary>
    private bool isChangeMap = false;
    private GameManager gameMgr;

	// Use this for initialization
	void Start ()
    {
        maxCube = Constants.MAX_GROUND_CUBE;
        groundCubes = new GameObject[maxCube];
        groundCubeWidth = Constants.GROUND_CUBE_WIDTH;
        ResetPositionOfArrCube();
	}

    public void InitCurrentMap()
    {
        gameMgr.SetFogPlaneColor(maps[currentMap]._color);
    }

    public void UpdateMap(Transform player)
    {
        // Only one tile is recycled per call, so a large lead is closed over several calls.
        if (Vector3.Distance(groundCubes[currentNearestCube].transform.position, player.position) > 15)
        {
            PreUpdateNearestCube();
        }
    }

    public void ResetPositionOfArrCube()
    {
        currentNearestCube = 0;
        turnCount = 0;
        currentMap = 0;
        count = 0;
        loopCount = 0;
		isForward = true;
        for (int i = 0; i < maxCube; i++)
		{
			groundCubes[i] = GPoolManager.instance.Spawn(maps[currentMap].groundCube);
			groundCubes[i].SetActive(true);
			// Example: with a width of 2, tile 3 sits at startPos + (0, 0, 6).
			groundCubes[i].transform.position = startPos + Vector3.forward * i * groundCubeWidth;
			groundCubes[i].transform.localScale = Vector3.one;
		}
        farestCubePos = groundCubes[maxCube - 1].transform.position;
    }

    public void PreUpdateNearestCube()
    {
        count++;
        // Because the test is >, a switch happens on every (N+1)th recycled tile, N being the
        // constant, and currentMap wraps modulo maps.Length.
        if (count > Constants.NUMBER_OF_CUBE_TO_CHANGE_ENVIROMENT)
        {
            count = 0;
            loopCount++;
            currentMap = (currentMap + 1) % maps.Length;
            gameMgr.PrepairChangeMap();
            isChangeMap = true;
        }
        // Gap branch: taken when the roll beats the constant, after a theme switch or while
        // turnCount is 1, but never before the first turn or at a score of 10 or below. The next
        // tile is pushed OFFSET_X widths on and dropped by OFFSET_Y, forward or right with equal
        // chance.
        if ((UnityEngine.Random.value > Constants.PERCENT_DONT_MAKE_EMTY_SPACE || isChangeMap || turnCount == 1) && turnCount != 0 && MonoSingleton<PlayerManager>.instance.score > 10)
        {
            isChangeMap = false;
            gameMgr.UpdateFogLaneHeight();
            if (UnityEngine.Random.value > 0.5f)
            {
                if (!isForward)
                {
                    OnTurnAction();
                    isForward = true;
                }
                farestCubePos += Vector3.forward * groundCubeWidth * Constants.GROUND_CUBE_OFFSET_X - Vector3.up * Constants.GROUND_CUBE_OFFSET_Y;
            }
            else
            {
                if (isForward)
                {
                    OnTurnAction();
                    isForward = false;
                }
                farestCubePos += Vector3.right * groundCubeWidth * Constants.GROUND_CUBE_OFFSET_X - Vector3.up * Constants.GROUND_CUBE_OFFSET_Y;
            }
        }
        else if (UnityEngine.Random.value > 0.6f && turnCount != 0)//crossing
        {
            // Reached on a roll above 0.6 once a turn has happened; the path always steps one
            // width along +z.
            if (!isForward)//Player is moving on x, so we need to create trigger for the left, or right side
            {
                OnTurnAction();
                isForward = true;
                // Chance grows with score: score 30 with SCORE_TO_MAX_LEVEL 100 needs a roll above
                // 0.7, about 30%; at or above the max level it nearly always passes.
                if (UnityEngine.Random.value > 1f - (float)MonoSingleton<PlayerManager>.instance.score / Constants.SCORE_TO_MAX_LEVEL)//put obstacle for changing direction.
                {
                    // Blocks the tile where the path would have continued along +x.
                    maps[currentMap].PutObstacle(farestCubePos + Vector3.right * groundCubeWidth, new Vector3(0, 0, 0));
                }
            }
            else if (UnityEngine.Random.value > 1f - (float)MonoSingleton<PlayerManager>.instance.score / Constants.SCORE_TO_MAX_LEVEL && UnityEngine.Random.value > 0.9f)
            {
                // On a straight stretch the score chance is further cut by a 10% roll.
                maps[currentMap].PutObstacleByWay(farestCubePos, new Vector3(0, 0, 0), Vector3.right * groundCubeWidth);
            }
            farestCubePos += Vector3.forward * groundCubeWidth;
        }
        else//cornering
        {
            // The first recycled tile always lands here, since the other branches need turnCount
            // above zero, so the path opens with a right turn.
            if (isForward)
            {
                OnTurnAction();
                isForward = false;
                if (UnityEngine.Random.value > 1f - (float)MonoSingleton<PlayerManager>.instance.score / Constants.SCORE_TO_MAX_LEVEL)//put regular obstacle
                {
                    // The obstacle, turned 90 degrees, blocks the tile where the path would have
                    // continued along +z.
                    maps[currentMap].PutObstacle(farestCubePos + Vector3.forward * groundCubeWidth, new Vector3(0, 90f, 0));
                }
            }
            else if (UnityEngine.Random.value > 1f - (float)MonoSingleton<PlayerManager>.instance.score / Constants.SCORE_TO_MAX_LEVEL && UnityEngine.Random.value > 0.9f)
            {
                maps[currentMap].PutObstacleByWay(farestCubePos, new Vector3(0, 90f, 0), Vector3.forward * groundCubeWidth);
            }
            farestCubePos += Vector3.right * groundCubeWidth;
        }
        UpdateNearestCube();
    }

    public Vector3 PositionToputPlayer()
    {
        // The tile four past the oldest one, wrapping around the ring.
        return groundCubes[(currentNearestCube+4)%maxCube].transform.position;
    }

    public bool DirectionForPlayer()
    {
        // True when the step from tile 4 to tile 5 is larger in z than in x, meaning the path
        // heads forward there.
        return (groundCubes[(currentNearestCube + 5) % maxCube].transform.position.z - groundCubes[(currentNearestCube + 4) % maxCube].transform.position.z)
        > (groundCubes[(currentNearestCube + 5) % maxCube].transform.position.x - groundCubes[(currentNearestCube + 4) % maxCube].transform.position.x);
    }

    private void UpdateNearestCube()
    {
        // Kept in a local so the delayed callback despawns this object even after the array slot
        // is refilled.
        GameObject go = groundCubes[currentNearestCube];

        Sequence sqScaleOut = DOTween.Sequence();
        // The old tile waits 2 seconds, then shrinks over 0.5 seconds before despawning.
        sqScaleOut.AppendInterval(2).Append(go.transform.DOScale(Vector3.zero, 0.5f).OnComplete(delegate ()
        {
            DisableGameObj(go);
        }));

        // Drawn from the current theme, so a theme switch shows up tile by tile.
        groundCubes[currentNearestCube] = GPoolManager.instance.Spawn(maps[currentMap].groundCube);
        // loopCount picks how the new tile flies in, so each theme change brings a different entry
        // animation.
        switch (loopCount % 5)
        {
            case 1:
                groundCubes[currentNearestCube].transform.position = farestCubePos - Vector3.up * 5f;
                groundCubes[currentNearestCube].transform.eulerAngles = new Vector3(0, 180f, 90f);
                break;
            case 4:
                groundCubes[currentNearestCube].transform.position = farestCubePos - Vector3.forward * (UnityEngine.Random.value>0.5f ? 5 : -5);
                break;
            case 2:
                groundCubes[currentNearestCube].transform.position = farestCubePos - Vector3.up * (UnityEngine.Random.value > 0.5f ? 5 : -5);
                break;
            case 3:
                groundCubes[currentNearestCube].transform.position = farestCubePos - Vector3.left* (UnityEngine.Random.value > 0.5f ? 5 : -5);
                break;
            case 0:
                // Case 0 grows the tile in place from zero scale.
                groundCubes[currentNearestCube].transform.position = farestCubePos;
                groundCubes[currentNearestCube].transform.localScale = new Vector3(0, 0, 0);
                break;
            default:
                break;
        }

        // Whatever the start offset, these tweens settle the tile at farestCubePos with full scale
        // and zero rotation in 0.6 seconds.
        groundCubes[currentNearestCube].transform.DOScale(Vector3.one, 0.6f);
        groundCubes[currentNearestCube].transform.DORotate(Vector3.zero, 0.6f);
        groundCubes[currentNearestCube].transform.DOMove(farestCubePos, 0.6f);

        // About a 2% chance per tile of a gem.
        if (UnityEngine.Random.value > 0.98f)
        {
            AddGem(farestCubePos);
        }
        // The next oldest tile becomes the one measured and recycled next.
        currentNearestCube = (currentNearestCube + 1) % maxCube;

    }

    void DisableGameObj(GameObject go)
    {
        // Objects no longer active in the hierarchy are left alone.
        if (go.activeInHierarchy)
        {
            GPoolManager.instance.Despawn(go);
        }
    }

    private void AddGem(Vector3 position)
    {
        GameObject gemCube = GPoolManager.instance.Spawn(gem);
        gemCube.transform.position = position + 1.7f * Vector3.up;
        gemCube.transform.localScale = Vector3.zero;
        gemCube.transform.DOScale(Vector3.one * 1, 1f);
    }

    private void OnTurnAction()
    {
        turnCount++;
        // Tutorial text shows only for the first two turns, turnCount 1 and 2.
        if (turnCount<3)
        {
            PutTutext();
        }
    }

    private void PutTutext()
    {
        GameObject go = GPoolManager.instance.Spawn(tutText);
        go.transform.DOScale(Vector3.one * 1.5f, 0.5f);
        // Callers run this before farestCubePos advances, so the text sits one unit above the tile
        // where the turn starts.
        go.transform.position = farestCubePos + Vector3.up;
    }

    public void SetGameMgr(GameManager gameMgr)
    {
        this.gameMgr = gameMgr;
    }
}
