/*
 * Toggles a customer-service tip. Awake finds two buttons and the tip object by child name and
 * routes both clicks through OnBtnClick. One button shows the tip and the hide button; the other
 * hides both.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerService : MonoBehaviour
{
	private void Awake()
	{
		// Transform.Find looks only at these exact names under this transform. A missing child
		// makes Find return null, and the chained GetComponent then throws.
		this.btnCustomerService = base.transform.Find("btnCustomerService").GetComponent<Button>();
		this.btnCustomerService.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnCustomerService.gameObject);
		});
		this.btnHideCS = base.transform.Find("btnHideCS").GetComponent<Button>();
		this.btnHideCS.onClick.AddListener(delegate
		{
			this.OnBtnClick(this.btnHideCS.gameObject);
		});
		this.goTips_CS = base.transform.Find("imgTips_CS").gameObject;
	}

	private void OnBtnClick(GameObject go)
	{
		if (this.btnCustomerService.gameObject == go)
		{
			this.ShowTips(true);
			return;
		}
		if (this.btnHideCS.gameObject == go)
		{
			this.ShowTips(false);
		}
	}

	private void ShowTips(bool isShow)
	{
		this.goTips_CS.SetActive(isShow);
		this.btnHideCS.gameObject.SetActive(isShow);
	}

	private Button btnCustomerService;

	private Button btnHideCS;

	private GameObject goTips_CS;
}
