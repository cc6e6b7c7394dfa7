using UnityEngine;

/// <summary>
/// The shared dialog: a title, a message and one, two or three buttons. OK runs okMethod on the
/// target by name, the third button runs neverMethod; every button closes the dialog. It reads its
/// own buttons, so it works over screens that do not forward DialogBox_OK / DialogBox_CANCEL; a
/// tap that reaches it twice (its own and a forwarded one) runs the method once.
/// </summary>
public class MyDialogBox : UIScreen
{
	public static MyDialogBox Instance;

	public GameObject dialog;
	public TextMesh titleText;
	public TextMesh messageText;
	public TextMesh okText;
	public TextMesh cancelText;
	public TextMesh neverText;
	public GameObject cancelButton;
	public GameObject neverButton;

	MonoBehaviour target;
	string okMethod;
	string neverMethod;

	void Awake()
	{
		Instance = this;
		dialog.SetActive(false);
	}

	void Update()
	{
		ButtonClickAnimation.ProcessInput(this);
	}

	public void Show(string title, string message, string okButtonText, string cancelButtonText, MonoBehaviour _target, string _okMethod)
	{
		Open(title, message, okButtonText, _target, _okMethod);
		cancelText.text = cancelButtonText;
		cancelButton.SetActive(true);
	}

	public void Show(string title, string message, string yesButtonText, string notNowButtonText, string neverButtonText, MonoBehaviour _target, string yesMethod, string _neverMethod)
	{
		Show(title, message, yesButtonText, notNowButtonText, _target, yesMethod);
		neverMethod = _neverMethod;
		neverText.text = neverButtonText;
		neverButton.SetActive(true);
	}

	/// <summary>
	/// One button; an empty okMethod only closes the dialog.
	/// </summary>
	public void ShowSingle(string title, string message, string okButtonText, MonoBehaviour _target, string _okMethod)
	{
		Open(title, message, okButtonText, _target, _okMethod);
	}

	void Open(string title, string message, string okButtonText, MonoBehaviour _target, string _okMethod)
	{
		titleText.text = title;
		messageText.text = message;
		okText.text = okButtonText;
		target = _target;
		okMethod = _okMethod;
		neverMethod = null;
		cancelButton.SetActive(false);
		neverButton.SetActive(false);
		dialog.SetActive(true);
	}

	public void OkayClicked()
	{
		CloseAndRun(okMethod);
	}

	public void CancelClicked()
	{
		CloseAndRun(null);
	}

	void CloseAndRun(string method)
	{
		if (!dialog.activeSelf)
			return;
		dialog.SetActive(false);
		if (!string.IsNullOrEmpty(method))
			target.Invoke(method, 0);
	}

	void Action_DialogBox_OK()
	{
		OkayClicked();
	}

	void Action_DialogBox_CANCEL()
	{
		CancelClicked();
	}

	void Action_DialogBox_NEVER()
	{
		CloseAndRun(neverMethod);
	}
}
