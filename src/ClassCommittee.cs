/*
 * A UI patroller walks back and forth between two anchored positions while a named timer runs,
 * then signals that the patrol is over. PatrolStart, also reached through AddTime, arms the timer,
 * places the sprite at the right edge and starts a coroutine that cycles the patrol state. Update
 * then moves or holds the sprite each frame while IsActive is set. When the timer fires, TimeOut
 * stops the movement and switches the display. A further one-second timer then clears the shared
 * patrol flag and broadcasts the finish. Pausing breaks the main timer and resuming restarts it.
 */
using System.Collections;
using UnityEngine;

public class ClassCommittee : GameBase
{
    public const string KEY_NAME = "ClassCommittee";
    public const string TIMEOUT_KEY_NAME = "ClassCommitteeTimeOut";

    Vector2 patrolLeft = new Vector2(-355f, -284f);
    Vector2 patrolRight = new Vector2(355f, -284f);

    float moveSpeed = 2;



    public DisplayChildSwitchTool walkStateSheet;
    public DisplayChildSwitchTool toggleState;

    enum PatrolState
    {
        Move = 0,
        Look1,
        Look2,
        Stand,
    }
    PatrolState currentState;
    Vector2 currentPatrolDestination;

    RectTransform m_rt;

    public bool IsActive
    {
        get; private set;
    }

    protected override void OnAwake()
    {
        Init();
    }

    void Init()
    {

        m_rt = GetComponent<RectTransform>();

        // The object starts hidden, and PatrolStart is what shows it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Restarts the patrol with the remaining time plus the extra time. For example, GetTimerLeft
    /// reporting 4 and time 10 gives a fresh 14-second patrol, and the sprite jumps back to the
    /// right edge.
    /// </summary>
    public void AddTime(float time)
    {
        float left = MonoSingleton<TimerManager>.Instance.GetTimerLeft(KEY_NAME);
        left += time;
        PatrolStart(left);
    }


    public void PatrolStart(float duration)
    {
        DebugTools.LogNormal(string.Format("班委巡逻 {0}",duration));
        // Re-adding under KEY_NAME is relied on to replace any running timer; a pending timeout
        // finish of the previous patrol is broken so that it never fires.
        MonoSingleton<TimerManager>.Instance.AddTimer(KEY_NAME, duration, TimeOut);
        MonoSingleton<TimerManager>.Instance.BreakTimer(TIMEOUT_KEY_NAME);
        currentPatrolDestination = patrolRight;

        m_rt.anchoredPosition = currentPatrolDestination;
        currentState = PatrolState.Move;
        gameObject.SetActive(true);
        CoroutineManager.Instance.RemoveCoroutine(KEY_NAME);
        CoroutineManager.Instance.AddCoroutine(KEY_NAME, PatrolBehaviour());
        IsActive = true;

        Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling = true;
        EventCentre.Broadcast(GameEventType.OnPatrolStart);
        EventCentre.Broadcast(GameEventType.ClasscommitteeCreate);
    }

    IEnumerator PatrolBehaviour()
    {
        toggleState.Display(0);
        while (true)
        {
            currentState = PatrolState.Move;
            // Random.Range with int arguments excludes the maximum, so the walk lasts 3 or 4
            // seconds and the stand lasts 1 or 2.
            yield return new WaitForSeconds(Random.Range(3, 5));
            currentState = PatrolState.Look1;
            yield return new WaitForSeconds(1);
            currentState = PatrolState.Look2;
            yield return new WaitForSeconds(1);
            currentState = PatrolState.Stand;
            yield return new WaitForSeconds(Random.Range(1, 3));
        }
    }

    void UpdateState()
    {
        // The state's numeric value doubles as the index of the child shown, so the enum order
        // must match the child order.
        walkStateSheet.displayNodeIndex = (int)currentState;
        switch (currentState)
        {
            case PatrolState.Move:
                {
                    // moveSpeed is a per-frame step in anchored units and is not scaled by
                    // deltaTime, so the walking speed depends on the frame rate.
                    m_rt.anchoredPosition = Vector2.MoveTowards(m_rt.anchoredPosition, currentPatrolDestination, moveSpeed);
                    break;
                }
            case PatrolState.Look1:
                {
                    break;
                }
            case PatrolState.Look2:
                {
                    break;
                }
            case PatrolState.Stand:
                {
                    break;
                }
        }
        // Reaching either patrol edge flips the destination and mirrors the sprite horizontally.
        if (m_rt.anchoredPosition.x <= patrolLeft.x)
        {
            currentPatrolDestination = patrolRight;
            transform.localScale = new Vector3(-1, 1, 1);
        }
        if (m_rt.anchoredPosition.x >= patrolRight.x)
        {
            currentPatrolDestination = patrolLeft;
            transform.localScale = new Vector3(1, 1, 1);
        }

    }

    private void TimeOut()
    {
        IsActive = false;
        toggleState.Display(1);

        MonoSingleton<TimerManager>.Instance.AddTimer(TIMEOUT_KEY_NAME, 1.0f, () =>
        {
            Singleton<GameDataManager>.Instance.m_IsClassCommitteePatroling = false;
            EventCentre.Broadcast(GameEventType.OnPatrolFinish);
        });
    }

    private void Update()
    {
        if (IsActive)
        {
            UpdateState();
        }
    }

    protected override void OnPauseToggle(bool pause)
    {
        base.OnPauseToggle(pause);
        if (pause)
        {
            MonoSingleton<TimerManager>.Instance.BreakTimer(KEY_NAME);
        }
        else
        {
            MonoSingleton<TimerManager>.Instance.ResumeTimer(KEY_NAME);
        }
    }
}
