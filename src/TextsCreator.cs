/*
 * Shows floating texts. Each Show takes a pooled text object, parents it under the creation zone
 * at a random spot, fades it in, moves it to a target, fades it out, then runs the callback and
 * returns the object to the pool. If the pool yields nothing, Show returns at once and the
 * callback never runs.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class TextsCreator : MonoBehaviour
{
	public RectTransform createZone;

	private void Awake()
	{
		// Falls back to this object's own RectTransform as the zone.
		if (null == createZone)
		{
			createZone = GetComponent<RectTransform>();
		}
	}

	private void OnDestroy()
	{
	}

	public void Show(string newText, Vector3 moveTo, float duration, Action onComplete)
	{
		TextMeshProUGUI text = CreateInstance(newText);
		if (null == text)
		{
			return;
		}
		text.gameObject.SetActive(value: true);
		// Kills any tween left on a reused text, completing it first, then sets alpha to 0 for the
		// fade-in.
		text.DOKill(complete: true);
		text.color = new Color(1f, 1f, 1f, 0f);
		text.GetComponent<RectTransform>().anchoredPosition = GetRandomPos(createZone);
		CreateEffectTween(text, moveTo, duration).OnComplete(delegate
		{
			if (onComplete != null)
			{
				onComplete();
			}
			Recycle(text.gameObject);
		});
	}

	private Tween CreateEffectTween(TextMeshProUGUI text, Vector3 moveTo, float duration)
	{
		Sequence sequence = DOTween.Sequence();
		sequence.Append(text.DOFade(1f, 0.1f));
		// DOMove takes world coordinates, so moveTo is a world position; the whole sequence lasts
		// duration plus 0.2 seconds.
		sequence.Append(text.transform.DOMove(moveTo, duration));
		sequence.Append(text.DOFade(0f, 0.1f));
		return sequence;
	}

	private TextMeshProUGUI CreateInstance(string newText)
	{
		GameObject gameObject = PoolManager.Instace.Spawn(PoolLoadType.Hangup_TextFly);
		if (null == gameObject)
		{
			return null;
		}
		gameObject.gameObject.SetActive(value: true);
		gameObject.transform.SetParent(createZone, worldPositionStays: false);
		gameObject.transform.localScale = Vector3.one;
		TextMeshProUGUI component = gameObject.GetComponent<TextMeshProUGUI>();
		if (newText != component.text)
		{
			component.text = newText;
		}
		return component;
	}

	public void Recycle(GameObject go)
	{
		PoolManager.Instace.UnSpawn(PoolLoadType.Hangup_TextFly, go);
	}

	private Vector2 GetRandomPos(RectTransform rt)
	{
		return GetRandomPos(rt.rect);
	}

	private Vector2 GetRandomPos(Rect rect)
	{
		// The point lies in the zone's local rect and is used as an anchoredPosition.
		return new Vector2(UnityEngine.Random.Range(rect.xMin, rect.xMax), UnityEngine.Random.Range(rect.yMin, rect.yMax));
	}
}
