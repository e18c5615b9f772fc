/*
 * A guide step that plays a series of dialogue panels. For each panel it plays the enter
 * animation, types each message through the typewriter and waits for a click, then plays the
 * finish animation and hides the panel. Update turns a mouse release into either speeding up
 * unfinished text or moving to the next message. Leaving the step sets both flags, so the running
 * coroutine skips the remaining messages and panels. When the series ends, Next moves the guide
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideDialogueAnimator : IGuidePoint {

    [System.Serializable]
    private class DialogueSettings
    {
        public Animator _mainAnimNode;
        public string _Animator_EnterClip = "Start";
        public string _Animator_FinishClip = "Finish";
        public UGUITypeWritter _writter;
        public string[] messages;
        public void Hide()
        {
            _mainAnimNode.gameObject.SetActive(false);
            _writter.Clear();
        }
    }


    [SerializeField] private DialogueSettings[] dialogueSettings;

    public bool isGuiding { get; private set; }

    private DialogueSettings current;
    /// <summary>
    /// Releases the wait on the current message. A click sets it once typing is complete, and
    /// leaving the step sets it too.
    /// </summary>
    bool _nextTxtFlag = false;
    bool _breakFlag = false;
    /// <summary>
    /// Set in Awake; Schedule waits on it before touching any panel.
    /// </summary>
    bool _Inited = false;

    private void Awake()
    {
        _Inited = true;
    }

    public override void OnStartGuide()
    {
        base.OnStartGuide();
        // isGuiding keeps a second Schedule from starting while one is already running.
        if (!isGuiding)
            StartCoroutine(Schedule());
    }

    public override void OnLeaveForNextGuide()
    {
        base.OnLeaveForNextGuide();
        _breakFlag = true;
        _nextTxtFlag = true;

        current?.Hide();
    }

    public override string ToString()
    {
        return base.ToString();
    }

    private IEnumerator Schedule()
    {
        yield return new WaitUntil(()=>_Inited);

        isGuiding = true;
        current = null;
        foreach (var setting in dialogueSettings)
        {
            current = setting;
            setting._mainAnimNode.gameObject.SetActive(true);
            setting._mainAnimNode.Play(setting._Animator_EnterClip, -1, float.NegativeInfinity);
            // Waits a frame, so layer 0 reports the state Play started, then for its length.
            yield return null;
            var enterClip = setting._mainAnimNode.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForSeconds(enterClip.length);

            string messageToShow = "";
            for (int i = 0, imax = setting.messages.Length; i < imax; ++i)
            {
                // Cleared before each message, so a click from the previous message cannot skip
                // this one.
                _nextTxtFlag = false;
                messageToShow = LanguageManager.Instance.GetText(setting.messages[i]);
                setting._writter.SetMessage(messageToShow);
                setting._writter.Play();
                yield return new WaitUntil(() => _nextTxtFlag);
                // When the step was left, the rest of this panel's messages are skipped and only
                // the finish animation plays.
                if (_breakFlag)
                {
                    break;
                }
            }

            setting._mainAnimNode.Play(setting._Animator_FinishClip, -1, float.NegativeInfinity);
            yield return null;
            var finishClip = setting._mainAnimNode.GetCurrentAnimatorStateInfo(0);
            yield return new WaitForSeconds(finishClip.length);
            setting._mainAnimNode.gameObject.SetActive(false);
            // Leaving the step also stops the remaining panels from playing.
            if (_breakFlag)
            {
                break;
            }
        }
        isGuiding = false;
        Next();
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && current != null)
        {
            // A click while text is still typing passes 1000 to TextAccel; only a click after
            // typing is complete advances.
            if (current._writter._isComplete)
            {
                _nextTxtFlag = true;
            }
            else
            {
                current._writter.TextAccel(1000);
            }
        }
    }

}
