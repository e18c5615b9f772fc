/*
 * Sets a student node's visuals: it shows or hides the person object, picks a style child, shows
 * books, enables boy or girl body parts and plays the wake-up animation.
 */
using System;
using UnityEngine;

public class StudentNodeRender : MonoBehaviour
{
	public Transform peroson;

	public DisplayChildSwitchTool switchStyle;

	public Transform[] books;

	public Transform[] boyBody;

	public Transform[] girlBody;

	public Animator wakeUpEffect;

	private const string AnimState_WakeUp = "wakeUp";

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void ToggleStudentVisible(bool visible)
	{
		if ((bool)peroson)
		{
			peroson.gameObject.SetActive(visible);
		}
	}

	public void SwitchStudentStyle(StudentStyle style)
	{
		int index = (int)style;
		switchStyle.Display(index);
	}

	public void SetBookNumber(int number)
	{
		int i = 0;
		for (int num = books.Length; i < num; i++)
		{
			// Books show in order: with 2 books, indices 0 and 1 are active, and a count beyond
			// the array length shows all of them.
			books[i].gameObject.SetActive(number > i);
		}
	}

	public void SetSex(StudentSex sex)
	{
		if (boyBody == null || girlBody == null)
		{
			throw new Exception("Student Node Render lose");
		}
		int i = 0;
		for (int num = boyBody.Length; i < num; i++)
		{
			// Each body set is enabled only for its matching sex, so a value matching neither
			// hides both sets.
			boyBody[i].gameObject.SetActive(sex == StudentSex.Boy);
		}
		int j = 0;
		for (int num2 = girlBody.Length; j < num2; j++)
		{
			girlBody[j].gameObject.SetActive(sex == StudentSex.Girl);
		}
	}

	public void PlayWakeUp()
	{
		if (null != wakeUpEffect)
		{
			wakeUpEffect.Play(AnimState_WakeUp);
		}
	}
}
