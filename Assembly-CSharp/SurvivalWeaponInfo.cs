using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shop entry for one weapon, with its stats and its buy or equip button.
/// </summary>
public class SurvivalWeaponInfo : MonoBehaviour
{
	private WeaponManager weaponManager;

	private AudioSource audioSource;

	private SurvivalWeaponInfo survivalWeapon;

    public int weaponID;

	/// <summary>
	/// Each weapon needs its own save name, or two weapons would share one saved state.
	/// </summary>
	public string weaponSaveName;

    public int price;

    public Sprite weaponSprite;

    public Image weaponImgUI;

    public Button buyEquipBtn;

	private TextMeshProUGUI buyEquipBtnTxt;

    public GameObject currencyImg;
    public int damage;
    public int ammoCapacity;
    public int ammoLeft;
    /// <summary>
    /// Fire rate is a float, so fractional rates are allowed.
    /// </summary>
    public float fireRate;
    public AudioClip fireSound;

    public AudioClip reloadSound;

    private bool isEquipped;

	private bool isOwned;

    /// <summary>
    /// Marks weapons that behave differently from repeating fire.
    /// </summary>
    public bool isOneShotWeapon;

    private int selectedLanguage;

	private string equipTxt;

	private void Awake()
	{
		weaponManager = FindObjectOfType<WeaponManager>();
		audioSource = GetComponent<AudioSource>();
		survivalWeapon = this;
		buyEquipBtnTxt = buyEquipBtn.GetComponentInChildren<TextMeshProUGUI>();
		selectedLanguage = PlayerPrefs.GetInt("Language");
		equipTxt = selectedLanguage == 1 ? "Взять" : "Equip";
		// The weapon the player starts with is owned.
		isOwned = PlayerPrefs.GetInt(weaponSaveName) == 1 || weaponManager.survivalWeaponSelected == this;
	}

	private void Start()
	{
		weaponImgUI.sprite = weaponSprite;
	}

	/// <summary>
	/// Unity calls OnEnable each time the object becomes active, not only once like Awake and
	/// Start.
	/// </summary>
	private void OnEnable()
	{
		UpdateWeaponUI();
	}

	/// <summary>
	/// An owned weapon is equipped; another is bought first when the survival points cover its
	/// price, and stays owned under its save name. Without enough points nothing changes.
	/// </summary>
	public void BuyEquipWeapon()
	{
		audioSource.clip = weaponManager.equipSound;
		if (!isOwned)
		{
			if (weaponManager.SurvivalPoints < price)
			{
				return;
			}
			weaponManager.SurvivalPoints -= price;
			isOwned = true;
			PlayerPrefs.SetInt(weaponSaveName, 1);
			audioSource.clip = weaponManager.buySound;
		}
		audioSource.Play();
		weaponManager.ChangeWeapon(survivalWeapon);
		foreach (SurvivalWeaponInfo weapon in weaponManager.survivalWeapons)
		{
			weapon.UpdateWeaponUI();
		}
	}

	/// <summary>
	/// The button shows the price until the weapon is owned, then "equip"; the equipped weapon's
	/// button can't be pressed.
	/// </summary>
	private void UpdateWeaponUI()
	{
		isEquipped = weaponManager.survivalWeaponSelected == this;
		buyEquipBtnTxt.text = isOwned ? equipTxt : price.ToString();
		currencyImg.SetActive(!isOwned);
		buyEquipBtn.interactable = !isEquipped;
	}

}
