/*
 * Runs a privacy consent panel. If the stored "hasAgree" flag is 1, the panel deactivates itself
 * at once. Otherwise Agree stores the flag and hides the panel, Disagree asks SystemCaller to
 * quit, and two more buttons open and close the policy text. All four buttons feed OnBtnClick,
 * which tells them apart by comparing the clicked GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyPanel : MonoBehaviour
{
	private void Awake()
	{
		// The panel deactivates but Awake keeps running, so the button listeners are wired anyway.
		if (PlayerPrefs.GetInt(this.hasAgree, 0) == 1)
		{
			base.gameObject.SetActive(false);
		}
		this.btnPrivacyPolicy = base.transform.Find("Content/btnPrivacyPolicy").GetComponent<Button>();
		this.btnPrivacyPolicy.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnPrivacyPolicy.gameObject);
		});
		this.btnAgree = base.transform.Find("Content/btnAgree").GetComponent<Button>();
		this.btnAgree.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnAgree.gameObject);
		});
		this.btnDisagree = base.transform.Find("Content/btnDisagree").GetComponent<Button>();
		this.btnDisagree.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnDisagree.gameObject);
		});
		this.btnHide_PP = base.transform.Find("btnHide_PP").GetComponent<Button>();
		this.btnHide_PP.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnHide_PP.gameObject);
		});
		this.goContent_PP = base.transform.Find("PrivacyPolicy").gameObject;
	}

	private void OnEnable()
	{
	}

	private void OnBtnClick(GameObject go)
	{
		if (this.btnPrivacyPolicy.gameObject == go)
		{
			this.ShowContent(true);
			return;
		}
		if (this.btnAgree.gameObject == go)
		{
			// Writing 1 here makes later launches skip the panel in Awake. The default of 0 means
			// the player has not agreed yet.
			PlayerPrefs.SetInt(this.hasAgree, 1);
			base.gameObject.SetActive(false);
			return;
		}
		if (this.btnDisagree.gameObject == go)
		{
			// SystemCaller wraps the native call in a catch-all, so nothing here learns whether
			// the quit happened.
			SingletonNoMono<SystemCaller>.Instance.QuitGame();
			return;
		}
		if (this.btnHide_PP.gameObject == go)
		{
			this.ShowContent(false);
		}
	}

	private void ShowContent(bool isShow)
	{
		this.btnHide_PP.gameObject.SetActive(isShow);
		this.goContent_PP.SetActive(isShow);
	}

	private Button btnPrivacyPolicy;

	private Button btnAgree;

	private Button btnDisagree;

	private Button btnHide_PP;

	private GameObject goContent_PP;

	private string hasAgree = "hasAgree";
}
