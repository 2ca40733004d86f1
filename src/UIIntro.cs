using System;
using UnityEngine;

public class UIIntro : MonoBehaviour 
{
    [SerializeField]
    private UILabel                 txtStep;
    [SerializeField]
    private UILabel                 txtStart;
    [SerializeField]
    private UILabel                 txtVerstion;

    /// <summary>
    /// One-shot click handler, cleared as it fires so a double tap cannot run it twice; a
    /// handler may register the next one.
    /// </summary>
    private System.Action           OnEventClick;

    private void Start()
    {
        txtVerstion.text = Application.version; 
    }
    /// <summary>
    /// Replaces any handler not yet fired instead of adding to it.
    /// </summary>
    public void AddClickEvent(Action _action)
    {
        OnEventClick = _action;
    }
    public void SetStepString(string _strStep)
    {
        txtStep.gameObject.SetActive(true);
        txtStep.text = _strStep;
    }

    public void SetStart(string _strStart)
    {
        txtStep.gameObject.SetActive(false);
        txtStart.gameObject.SetActive(true);
        txtStart.text = _strStart;
    }

    public void OnClick()
    {
        if (OnEventClick != null)
        {
            Action action = OnEventClick;
            OnEventClick = null;
            action();
        }
    }
}
