/*
 * An in-game item that takes books from the students it touches. On entering a student collider it
 * takes one book at once, and while it stays it takes another each time the stay timer reaches the
 * trigger delay. Speed, rotation base and delay come from the item's bonus data and are reloaded
 * when this item levels up.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeacherGameItem : GameBase
{
	public int itemID;

	public Image icon;

	private float _TriggerStayTimer;

	public float _TriggerDelay;

	private bool _triggerStartFlag;

	private ClassmateNode currentTriggetTarget;

	public ReboundItem rebound { get; private set; }

	protected override void OnAwake()
	{
		rebound = GetComponent<ReboundItem>();
		rebound.Init();
		UpdateData();
		EventCentre.AddListener<OnItemLvUpArgs>(GameEventType.OnItemLvUp, OnLevelUp);
	}

	private void UpdateData()
	{
		rebound.moveSpeed = float.Parse(Singleton<GameDataManager>.Instance.GetItemBonusValue(itemID).lastValue);
		// The rotation base reads the same value as move speed, floored at 0.1.
		rebound.rotateBase = Mathf.Max(0.1f, float.Parse(Singleton<GameDataManager>.Instance.GetItemBonusValue(itemID).lastValue));
		// The delay is at least the deltaTime of the frame in which it is loaded.
		_TriggerDelay = Mathf.Max(Time.deltaTime, float.Parse(Singleton<GameDataManager>.Instance.GetItemBonusValue(itemID).lastValue2));
	}

	private void OnLevelUp(OnItemLvUpArgs args)
	{
		if (itemID.ToString() != args.itemID)
		{
			return;
		}
		UpdateData();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name.Contains("student"))
		{
			currentTriggetTarget = other.GetComponent<ClassmateNode>();
			if ((bool)currentTriggetTarget)
			{
				_triggerStartFlag = true;
				_TriggerStayTimer = 0f;
				currentTriggetTarget.TryGetBook();
			}
		}
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// Stay fires only for colliders whose name contains "node", while entry needs "student";
		// the stay timer runs only between an entry and an exit.
		if (!other.name.Contains("node") || _TriggerDelay <= 0f || !(_TriggerStayTimer >= _TriggerDelay))
		{
			return;
		}
		_TriggerStayTimer = 0f;
		currentTriggetTarget = other.GetComponent<ClassmateNode>();
		if ((bool)currentTriggetTarget)
		{
			currentTriggetTarget.TryGetBook();
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		_TriggerStayTimer = 0f;
		_triggerStartFlag = false;
	}

	public void ToggleVisible(bool visible)
	{
		base.gameObject.SetActive(visible);
	}

	protected override void OnPauseToggle(bool pause)
	{
		base.OnPauseToggle(pause);
		// Pausing sets the movement scale to 0, and unpausing sets it back to 1.
		rebound.moveScaleFactor = ((!pause) ? 1 : 0);
	}

	private void Update()
	{
		if (_triggerStartFlag)
		{
			_TriggerStayTimer += Time.deltaTime;
		}
	}
}
