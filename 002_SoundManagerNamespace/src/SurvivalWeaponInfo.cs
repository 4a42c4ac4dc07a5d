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
	}

	private void Start()
	{
	}

	/// <summary>
	/// Unity calls OnEnable each time the object becomes active, not only once like Awake and
	/// Start.
	/// </summary>
	private void OnEnable()
	{
	}

	public void BuyEquipWeapon()
	{
	}

	private void UpdateWeaponUI()
	{
	}

}
