using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour
{
	/// <summary>
	/// Public view over the private count of rounds left in the magazine.
	/// </summary>
	public int AmmoLeft
	{
		get
		{
			return ammoLeft;
		}
		set
		{
			ammoLeft = value;
		}
	}

	/// <summary>
	/// Points earned by killing enemies in survival, spent on weapons.
	/// </summary>
	public int SurvivalPoints
	{
		get
		{
			return survivalPoints;
		}
		set
		{
			survivalPoints = value;
		}
	}

	private void Awake()
	{
		mainCamera = Camera.main;
		hitCheckerMask = LayerMask.GetMask("Enemy");
		vehicleHitEffectColor = new Color(1f, 0.8f, 0.3f);
		reloadingTxtTranslation = PlayerPrefs.GetInt("Language") == 1 ? "Перезарядка..." : "Reloading...";
		weaponInUse = true;
		EquipWeapon();
	}

	/// <summary>
	/// Takes up the selected weapon: its magazine, sprite and sounds; its reload lasts as long as
	/// its reload sound.
	/// </summary>
	private void EquipWeapon()
	{
		StopAllCoroutines();
		isReloading = false;
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = "";
		ammo = survivalWeaponSelected.ammoCapacity;
		ammoLeft = survivalWeaponSelected.ammoLeft;
		currentWeaponImg.sprite = survivalWeaponSelected.weaponSprite;
		firingAudioSource.clip = survivalWeaponSelected.fireSound;
		reloadingAudioSource.clip = survivalWeaponSelected.reloadSound;
		reloadLength = survivalWeaponSelected.reloadSound.length;
	}

	/// <summary>
	/// While the player holds a touch (a one-shot weapon: at each new touch) outside the interface,
	/// the weapon fires there at its fire rate (shots per second); an empty magazine, or the reload
	/// button, reloads it instead.
	/// </summary>
	private void Update()
	{
		survivalPointsTxt.text = survivalPoints.ToString();
		currentAmmoTxt.text = ammoLeft + " / " + ammo;
		if (isReloading || !weaponInUse || GameManager.IsLost || GameManager.gameIsPaused)
		{
			return;
		}
		bool touched = Input.touchCount > 0;
		bool firing = survivalWeaponSelected.isOneShotWeapon
			? (touched ? Input.GetTouch(0).phase == TouchPhase.Began : Input.GetMouseButtonDown(0))
			: (touched ? Input.GetTouch(0).phase != TouchPhase.Ended : Input.GetMouseButton(0));
		if ((reloadBtnClicked && ammoLeft < ammo) || ammoLeft <= 0)
		{
			StartCoroutine(Reload(ammo));
		}
		else if (firing && Time.time >= nextFire && !IsPointerOverUIObject())
		{
			nextFire = Time.time + 1f / survivalWeaponSelected.fireRate;
			ammoLeft--;
			firingAudioSource.Play();
			Vector2 point = mainCamera.ScreenToWorldPoint(touched ? (Vector3)Input.GetTouch(0).position : Input.mousePosition);
			hitEffect.transform.position = point;
			RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero, 0f, hitCheckerMask);
			Health health = hit.collider != null ? hit.collider.GetComponent<Health>() : null;
			if (health != null && !health.IsDead)
			{
				health.TakeDamage(survivalWeaponSelected.damage);
				// Vehicles (unit types 4 and up) throw sparks, soldiers blood.
				PlayHitEffect(health.attackMenuSoldierValue >= 4 ? vehicleHitEffectColor : Color.red);
			}
		}
		reloadBtnClicked = false;
	}

	/// <summary>
	/// Loads that many rounds after the reload time, showing "reloading" meanwhile.
	/// </summary>
	private System.Collections.IEnumerator Reload(int rounds)
	{
		isReloading = true;
		reloadingAudioSource.Play();
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = reloadingTxtTranslation;
		yield return new WaitForSeconds(reloadLength);
		ammoLeft = rounds;
		reloadIndicatorTxt.text = currentWeaponBtnReloadTxt.text = "";
		isReloading = false;
	}

	private void PlayHitEffect(Color color)
	{
		ParticleSystem.MainModule main = hitEffect.main;
		main.startColor = color;
		hitEffect.Play();
	}

	public void SniperModeHideShow()
	{
		sniperScopeImg.gameObject.SetActive(!sniperScopeImg.gameObject.activeSelf);
	}

	public void ReloadBtnClicked()
	{
		reloadBtnClicked = true;
	}

	/// <summary>
	/// Opens or closes a menu; the weapon holds fire while it is open.
	/// </summary>
	public void WeaponMenuHideShow(GameObject gameObjectToShowHide)
	{
		gameObjectToShowHide.SetActive(!gameObjectToShowHide.activeSelf);
		weaponInUse = !gameObjectToShowHide.activeSelf;
	}

	/// <summary>
	/// The weapon put away keeps the rounds left in its magazine.
	/// </summary>
	public void ChangeWeapon(SurvivalWeaponInfo weapon)
	{
		survivalWeaponSelected.ammoLeft = ammoLeft;
		survivalWeaponSelected = weapon;
		EquipWeapon();
	}

	private bool IsPointerOverUIObject()
	{
		// Asks the event system whether any interface element lies under the touch or mouse.
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
		System.Collections.Generic.List<RaycastResult> results = new System.Collections.Generic.List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, results);
		return results.Count > 0;
	}

	private Camera mainCamera;

	public AudioSource firingAudioSource;

	public AudioSource reloadingAudioSource;

	private LayerMask hitCheckerMask;

	private bool isReloading;

	public ParticleSystem hitEffect;

	private Color vehicleHitEffectColor;

	private int ammo;

	private int ammoLeft;

	private float nextFire;

	private float timeLeft;

	public TextMeshProUGUI reloadIndicatorTxt;

	public TextMeshProUGUI currentAmmoTxt;

	public Image sniperScopeImg;

	public Image currentWeaponImg;

	public SurvivalWeaponInfo[] survivalWeapons;

	public SurvivalWeaponInfo survivalWeaponSelected;

	private int survivalPoints;

	public AudioClip buySound;

	public AudioClip equipSound;

	private float reloadLength;

	/// <summary>
	/// Hidden in the Inspector but still public, so other scripts can set it at runtime.
	/// </summary>
	[HideInInspector]
	public bool weaponInUse;

	public TextMeshProUGUI survivalPointsTxt;

	public Button weaponMenuBtn;

	private Color tempColor;

	public TextMeshProUGUI currentWeaponBtnReloadTxt;

	private string reloadingTxtTranslation;

	public bool reloadBtnClicked;
}
