/*
 * Drives one seated student: SetData binds a data record, builds a fresh state controller and
 * shows the body, and from then on Update ticks the controller each frame and adds books at a rate
 * set by the current state. TryGetBook spends a book, grants a bonus and spawns a pooled paper
 * effect; it is reached from a finger tap or from a colliding item. The book count lives in the
 * shared data record, and every change goes through ChangeBookNumber, which keeps it within
 * 0..MaxBookNumber and refreshes the renderer. Pausing stops both the controller tick and book
 * growth.
 */
using CharacterFSM;
using UnityEngine;

public class ClassmateNode : GameBase
{
	public int seatOrder;

	private StudentNodeRender _Render;

	public ClassmateData _Data { get; set; }

	public ClassmateStateController _FSM { get; private set; }

	private bool _IsActiveNode { get; set; }

	private float _BookTimer { get; set; }

	protected override void OnAwake()
	{
		_Render = base.GetComponent<StudentNodeRender>();
		_Render.ToggleStudentVisible(visible: false);
	}

	public void SetData(ClassmateData initData)
	{
		if (initData == null)
		{
			return;
		}
		// Rebinding the same record does nothing, so the existing controller and book timer are
		// kept; a different record gets a new controller.
		if (_Data != initData)
		{
			_Data = initData;
			_FSM = new ClassmateStateController(base.gameObject);
			_FSM.Init();
			_Render.SetSex((StudentSex)_Data.sex);
			_Render.ToggleStudentVisible(visible: true);
			_IsActiveNode = true;
			UpdateBookUI();
		}
	}

	public void SwitchStudentStyle(StudentStyle style)
	{
		_Render.SwitchStudentStyle(style);
	}

	public void TriggerStudentByFinger()
	{
		WakeUpStudent();
		TryGetBook();
	}

	public void WakeUpStudent()
	{
		if (!(_FSM == null) && _FSM.SetTransition(Transition.Classmate_SleepInterupt))
		{
			_Render.PlayWakeUp();
		}
	}

	public bool TryGetBook()
	{
		if (ChangeBookNumber(-1))
		{
			Singleton<GameDataManager>.Instance.GetHangUp_LP_Bonus();
			PlayGetBookEffect();
			return true;
		}
		return false;
	}

	private void PlayGetBookEffect()
	{
		GameObject go = PoolManager.Instace.Spawn(PoolLoadType.Hangup_Papers);
		if (null == go)
		{
			return;
		}
		go.transform.SetParent(base.transform, worldPositionStays: false);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		// The timer key comes from the spawned object's hash, so each effect gets its own 2-second
		// timer before it goes back to the pool.
		MonoSingleton<TimerManager>.Instance.AddTimer(go.GetHashCode().ToString(), 2f, delegate
		{
			PoolManager.Instace.UnSpawn(PoolLoadType.Hangup_Papers, go);
		});
	}

	private void UpdateBook()
	{
		if (_Data.nowBookNumber >= Singleton<GameDataManager>.Instance._GameConfig.MaxBookNumber)
		{
			return;
		}
		// Rate multiplier: sleeping stops growth and fast doubles it. Example: a 0.5 s frame in
		// the fast state adds 1 s to the timer.
		int num = 1;
		switch (_FSM.GetCurrentStateID())
		{
		case StateID.Classmate_Normal:
			num = 1;
			break;
		case StateID.Classmate_Sleep:
			num = 0;
			break;
		case StateID.Classmate_Fast:
			num = 2;
			break;
		}
		_BookTimer += Time.deltaTime * (float)num;
		if (_BookTimer >= Singleton<GameDataManager>.Instance.bookCreateDelay)
		{
			// Any overshoot past the delay is dropped on reset, not carried into the next book.
			_BookTimer = 0f;
			ChangeBookNumber(1);
		}
	}

	private bool ChangeBookNumber(int number)
	{
		if (_Data == null)
		{
			return false;
		}
		int num = _Data.nowBookNumber + number;
		// Out-of-range changes are rejected whole, not clamped: with 0 books, a change of -1
		// returns false and leaves the count as it was.
		if (num < 0 || num > Singleton<GameDataManager>.Instance._GameConfig.MaxBookNumber)
		{
			return false;
		}
		_Data.nowBookNumber = num;
		UpdateBookUI();
		return true;
	}

	private void Update()
	{
		if (_IsActiveNode && _FSM != null && _FSM.inited)
		{
			_FSM.Update();
			UpdateBook();
		}
	}

	protected override void OnPauseToggle(bool pause)
	{
		base.OnPauseToggle(pause);
		_IsActiveNode = !pause;
	}

	private void UpdateBookUI()
	{
		_Render.SetBookNumber(_Data.nowBookNumber);
	}
}
