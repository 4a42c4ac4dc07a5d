using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class ResetPasswordUI : MonoBehaviour
{
	// UI components
	public GameObject errorWindow;
	public TMP_InputField emailInputField;
	public TextMeshProUGUI errorMsgTxt;
	public GameObject resetPasswordEmailSentWindow;
	public TextMeshProUGUI textResetEmailSentWindow;

	// Reference scripts
	private UserAccountManager userAccountManager;

	/// <summary>
	/// GetComponent returns the first UserAccountManager on the object. If one was already
	/// attached, that earlier one is used rather than the one just added.
	/// </summary>
	void Awake()
	{
		// Create our userAccountManager
		this.gameObject.AddComponent<UserAccountManager>();
		// Add our script to the gameobject
		userAccountManager = (UserAccountManager)this.gameObject.GetComponent(typeof(UserAccountManager));
	}

	void OnEnable()
	{
		emailInputField.text = "";
	}

	public void ResetPasswordBtnClicked()
	{
		// Check if our forgotten email is good first
		if(PlayClickValidSound.ValidEmail(emailInputField.text))
		{
			// Send off our reset email request
			StartCoroutine(userAccountManager.ResetPassword(emailInputField.text,
			(error) => OnResetPasswordError(error),
			(success) => OnResetPasswordSuccess(success)
			));
		}
		else 
		{
			// We have a formatted wrong email; show error message
			errorMsgTxt.text = "Invalid Email";
			// Turning the window off and then on re-runs its enable logic, so it reappears even
			// when it is already open.
			errorWindow.SetActive(false);
			errorWindow.SetActive(true);
		}
	}

	private void OnResetPasswordError(string error) 
	{
		print("Reset password error: " + error);
		// The server's error text replaces the message, in the error window shown again.
		errorMsgTxt.text = error;
		errorWindow.SetActive(false);
		errorWindow.SetActive(true);
	}

	private void OnResetPasswordSuccess(string success) 
	{
		print("Email sent successfully: " + success);
		// The message quotes the field's current text. The field is cleared only when the panel is
		// re-enabled.
		textResetEmailSentWindow.text = "A password reset email is on the way to " + emailInputField.text + ". Please click the link in the email to reset your password. If you do not receive an email soon, check your email's spam folder."; 
		resetPasswordEmailSentWindow.SetActive(false);
		resetPasswordEmailSentWindow.SetActive(true);
	}
}
