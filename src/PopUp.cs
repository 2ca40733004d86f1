/*
 * Tags a popup with its EPopUp type and its main panel.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;

public class PopUp : MonoBehaviour
{
	public EPopUp Type;
	public UIPanel MainPanel;
}
