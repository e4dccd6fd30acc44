/*
 * Drives the spin button: a tap starts a spin, the same tap during a spin stops it, and holding
 * for one second clicks and turns on auto mode. Slot controller events switch the label between
 * spin and stop and lock or unlock the button. Locking disables the collider and grays every child
 * widget.
 */
using UnityEngine;
using System.Collections;

public class UISpinButton : MonoBehaviour
{
	public delegate void EventBool(bool _auto);
	public static event EventBool OnAutoSpinModeEvent;

	public BoxCollider _collider;
	public UILabel labelSpin;
	public GameObject labelHold;

	/// <summary>
	/// Setting this property raises OnAutoSpinModeEvent; writing m_autoMode directly does not.
	/// </summary>
	public static bool AutoMode
	{
		get { return m_autoMode; }
		set
		{
			m_autoMode = value;
			if (OnAutoSpinModeEvent != null)
				OnAutoSpinModeEvent(value);
		}
	}
	public static bool m_autoMode = false;

	private bool isPressed = false;
	private TweenValueInt tweener = null;
	private bool disClick = false;
	private bool longPressed = false;
	private bool isOver = false;
	public Light buttonLight;

	private bool isStopButton;

	UIWidget[] widgets = new UIWidget[0];

	#region events

	void Awake()
	{
		widgets = gameObject.GetComponentsInChildren<UIWidget>();
		UISlotController.OnSpinCancelEvent += OnSpinCancelEvent;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
		UISlotController.OnCanStopEvent += OnCanStopEvent;
	}

	void OnSpinEvent()
	{
		if (!m_autoMode)
			LockWidgets(true);
	}

	void OnSpinCancelEvent()
	{
		isStopButton = false;
		LockWidgets(false);
	}

	void OnStopEvent()
	{
		LockWidgets(m_autoMode);
		labelSpin.text = Localization.Get("lbl_spin");
		labelHold.SetActive(true);
		isStopButton = false;
	}

	void OnCanStopEvent()
	{
		labelSpin.text = Localization.Get("lbl_stop");
		labelHold.SetActive(false);
		LockWidgets(false);
		isStopButton = true;
	}

	void OnClick()
	{
		// Ignores the click that comes with releasing a long press, since the long press has
		// already clicked once.
		if (longPressed)
			return;

		if (isStopButton)
		{
			UISlotController.instance.Stop();
			AutoMode = false;
			LockWidgets(true);
		}
		else
		{
			isStopButton = true;
			LockWidgets(true);
			UISlotController.instance.Spin();
		}
	}

	void OnPress(bool isPressed)
	{
		this.isPressed = isPressed;
		if (isPressed)
			StartCoroutine(longPress());
		else
			StartCoroutine(releaseDelay());
	}

	IEnumerator releaseDelay()
	{
		// Waiting until the end of the frame keeps longPressed set for any OnClick delivered in
		// the same frame as the release.
		yield return new WaitForEndOfFrame();
		longPressed = false;
	}


	IEnumerator longPress()
	{
		float duration = 0;
		// Counts scaled frame time while the button is held. Releasing early ends the loop below
		// one second, and nothing happens.
		while (duration < 1f && isPressed)
		{
			duration += Time.deltaTime;
			yield return null;
		}

		if (duration >= 1f)
		{
			OnClick();
			longPressed = true;

			AutoMode = true;
		}
	}


	private void LockWidgets(bool _lock)
	{
		if (_collider != null)
            _collider.enabled = !_lock;

		for (int i = 0; i < widgets.Length; i++)
			widgets[i].color = _lock ? Color.gray : Color.white;
	}

	void OnDestroy()
	{
		UISlotController.OnSpinCancelEvent -= OnSpinCancelEvent;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
		UISlotController.OnCanStopEvent -= OnCanStopEvent;
	}
	#endregion
}
