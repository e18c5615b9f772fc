/*
 * Blocks the riddle view from exposing while a guide step runs, then re-enables it and calls
 * Expose when the step completes.
 */
using UnityEngine;

public class GuideHelper_RiddleCommit : MonoBehaviour
{
	public GameView_Riddle _View;

	public GuidePoint point;

	private void Start()
	{
		point.onStart += delegate
		{
			_View._canExpose = false;
		};
		point.onComplete += delegate
		{
			_View._canExpose = true;
			_View.Expose();
		};
	}
}
