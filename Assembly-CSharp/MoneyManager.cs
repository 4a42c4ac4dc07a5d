/*
 * Holds the player's funds and shows them on a text label. Start adds fundsRate right away and
 * then every fundsRepeat seconds. In campaign selections 5 and 6 it also adds a bonus every 10
 * seconds. In user-created levels, funds stay at the level's start money until that level starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoneyManager : MonoBehaviour
{
    public int funds;
    public int fundsRate;
    public float fundsRepeat;
    public Text fundsText;

    private CustomLevelManager customLevelManager;

    public static MoneyManager Instance { get; private set; }

    private void Awake()
    {
        // The most recently awakened instance is the one Instance points to.
        Instance = this;
        if (PlayerPrefs.GetInt("UserCreatedLevels") == 1)
        {
            customLevelManager = GameObject.FindGameObjectWithTag("CustomLevel").GetComponent<CustomLevelManager>();
        }
    }

    private void Start()
    {
        SetFundsToText();
        AutoFunds();

        // The bonus coroutine starts only for campaign selections 5 and 6.
        if (PlayerPrefs.GetInt("CampaignSelection") == 5 || PlayerPrefs.GetInt("CampaignSelection") == 6)
        {
            StartCoroutine("SurvivalAutoFunds");
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (PlayerPrefs.GetInt("UserCreatedLevels") == 1)
        {
            // Each frame before the custom level starts, funds reset to startMoney, so income
            // earned during that time is lost.
            if (customLevelManager.levelStarted == false)
            {
                funds = customLevelManager.startMoney;
                SetFundsToText();
            }
        }
    }

    private void AutoFunds()
    {
        funds += fundsRate;
        SetFundsToText();
        // Invoke reschedules this method, so it repeats every fundsRepeat seconds; with fundsRate
        // 2 and fundsRepeat 1, funds rise by 2 each second.
        Invoke("AutoFunds", fundsRepeat);
        return;
    }

    public void SetFundsToText()
    {
        fundsText.text = "Funds: " + funds;
    }

    public void AddMoney(int amount)
    {
        funds += amount;
        SetFundsToText();
    }

    public IEnumerator SurvivalAutoFunds()
    {
        // If were in a custom level get the amount of moneyPerWave variable and add
        // it to funds to get the wave amount of money
        // 8 for waves 0-15
        // 10 for wave 16+

        while (true)
        {
            if (PlayerPrefs.GetInt("UserCreatedLevels") == 1)
            {
                if (customLevelManager != null)
                {
                    if (customLevelManager.waveManager != null)
                    {
                        // These additions don't refresh the label, so the text updates at the next
                        // SetFundsToText call.
                        funds += customLevelManager.moneyPerWave;
                    }

                    yield return new WaitForSeconds(10f);
                }
            }
            else
            {
                if (GameObject.FindGameObjectWithTag("WaveManager").GetComponent<WaveManager>().currentWave > 15)
                {
                    funds += 10;
                }
                else
                {
                    funds += 8;
                }

                yield return new WaitForSeconds(10f);
            }
        }
    }
}
