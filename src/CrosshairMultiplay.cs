/*
 * Disables the linked MouseHide at start when GamepadManager reports more than one input device.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CrosshairMultiplay : MonoBehaviour
{
	public MouseHide myMouseHide;

	private void Start()
	{
		if (GamepadManager.Instance != null && GamepadManager.Instance.getDeviceCount() > 1)
		{
			myMouseHide.enabled = false;
		}
	}
}
