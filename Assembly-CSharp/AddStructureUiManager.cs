/*
 * Holds references to structure-related popups, buttons and notices: upgrade, repair, capture,
 * colour-change and the four size-limit notices. It has no methods, so the component only stores
 * them for other code to read.
 */
using UnityEngine;

public class AddStructureUiManager : MonoBehaviour
{
    /// <summary>
    /// Every field is a public GameObject, so Unity serializes each one and it is assigned in the
    /// scene. A field left unassigned stays null, and using it throws.
    /// </summary>
    public GameObject stealScoreObject;
    public GameObject FillGunTowerObject;
    public GameObject upgradeLHQObject;
    public GameObject upgradeMedicStationObject;
    public GameObject declareWarObject;
    public GameObject changeLHQColorPopup;
    public GameObject changeStructureColorPopup;
    public GameObject clickedOnClickerObject;
    public GameObject upgradeClockerBtn;
    public GameObject upgradeSlotMachineObject;
    public GameObject repairSentryObject;
    public GameObject upgradeLookoutObject;
    public GameObject upgradeTurretObject;
    public GameObject upgradeMortarObject;
    public GameObject upgradeNurseRateObject;
    public GameObject repairCastleWallObject;
    public GameObject repairGateObject;
    public GameObject upgradeHospitalObject;
    public GameObject repairBallistaObject;
    public GameObject infirmaryRequestObject;
    public GameObject repairFlagHouseObject;
    public GameObject repairCastleRuinedWallObject;
    public GameObject upgradeBarracksObject;
    public GameObject changeSentryFactionObject;
    public GameObject upgradeCrystalRepairObject;
    public GameObject upgradeCrystalObject;
    public GameObject maxGunTowerSizeReached;
    public GameObject maxLookoutTowerSizeReached;
    public GameObject maxBallistaTowerSizeReached;
    public GameObject maxMortarTowerSizeReached;
    public GameObject starterLHQ;
    public GameObject captureClockerObject;
    public GameObject captureSlotMachineObject;
    public GameObject captureMedicStationObject;
    public GameObject upgradeResourceCollectorObject;
    public GameObject captureResourceCollectorObject;
    public GameObject conqueredCaptureObject;
    public GameObject changeStructureColor;
}
