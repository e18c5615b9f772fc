// Stand-in for Coffee.UIExtensions (UIEffect): UIShiny plays its shine over its duration of game
// time, then calls back; ParameterTexture is only a type here.
using System;
using System.Collections;
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIShiny : MonoBehaviour
    {
        public float duration = 1;

        public void Play(Action callback)
        {
            StartCoroutine(PlayThenCall(callback));
        }

        private IEnumerator PlayThenCall(Action callback)
        {
            yield return new WaitForSeconds(duration);
            callback?.Invoke();
        }
    }

    public class ParameterTexture
    {
    }
}
