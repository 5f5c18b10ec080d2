/*
 * Runs the game's menu and in-game screens by switching panels on and off and passing button
 * presses on to GameManager, PaymentManager and AdsManager. A crash goes through GameOver.
 * Depending on checkpoint time and the protection count, it either resets the bike after one
 * second, shows a timed offer to buy protections, or ends the run. Ending a run shows an ad, calls
 * EndGame and fills in the summary one second later. The car picker steps
 * GameManager.selectedMotor through the car indices with wraparound and keeps the child objects
 * named by that index in step with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GUIController : SingletonBehaviour<GUIController>
{
    public GameObject panelMenu;          // Reference to our Menu panel
    public GameObject panelBuyMenu;          // Reference to our Buy Menu panel
    public GameObject panelBuyCrashProtections;          // Reference to our Buy Crash Protections panel
    public GameObject panelGame;        // Reference to our Game panel
    public GameObject panelPause;         // Reference to our Pause panel
    public GameObject panelSummary;     // Reference to our Summary panel

    public UILabel summaryScore;              // point scored displayed on our Summary panel
    public UILabel summaryTime;               // time scored displayed on our Summary panel
    public UILabel summaryKm;               // km scored displayed on our Summary panel
    public UILabel summaryTopSpeed;               // top speed displayed on our Summary panel

    public Camera guiCamera;    // Reference to our GUI camera used to zoom out the camera when starting the game
    /// <summary>
    /// Entries are matched to car indices by position, so entry i must animate car i.
    /// </summary>
    public GUIBike[] animators;   // Reference to all our bike animations

    public GameObject ButtonLstCar;
    public GameObject LoadingLstCar;

    /// <summary>
    /// Set by each Buy method just before its dialog opens and read when the dialog closes, so a
    /// second purchase request made while a dialog is open replaces the first one's product.
    /// </summary>
    string productId = string.Empty;

    /// <summary>
    /// Marked Serializable so the animators array can be filled in the Inspector.
    /// </summary>
    [Serializable]
    public class GUIBike
    {
        public Animator animator;
    }

    void Awake()
    {
        // Only the menu panel stays visible. The bike animators and the lock indicators for index
        // 0 are refreshed before any game starts.
        DisableAllPanels();
        panelMenu.SetActive(true);
        UpdateSelectedBike();
        SetUnLock(0);

        // Game start reaches OnStart only through this event subscription.
        GameManager.onGameStartEvent += OnStart;
    }
    void Start()
    {
        PaymentManager.init();
    }

    public void RestorePurchases()
    {
        PaymentManager.restorePurchases();
    }
    public void FreeGames()
    {
        AdsManager.instance.ShowAd(AdsManager.AdPlacement.FreeGames);
    }

    void DisableAllPanels()
    {
        // Disable all our panels
        panelMenu.SetActive(false);
        panelGame.SetActive(false);
        panelPause.SetActive(false);
        panelSummary.SetActive(false);
    }

    public void DisplayBuyMenu()
    {
        panelBuyMenu.SetActive(true);
    }
    public void HideBuyMenu()
    {
        panelBuyMenu.SetActive(false);
    }
    /// <summary>
    /// Marks every index in unlockedCars as unlocked in GameManager and refreshes the lock
    /// indicators for each one in turn.
    /// </summary>
    public void UnlockAllCars()
    {
        for (int i = 0; i < GameManager.instance.unlockedCars.Length; i++)
        {
            GameManager.instance.UnlockCar(i);
            SetUnLock(i);
        }
    }

    public void BuyUnlockAllCars()
    {
        productId = "com.valnodex.dronecityracing.free.unlockcar";
        IOSDialog.Create("Unlock all cars", "Do you want to unlock all cars?").OnComplete += onUnlockCarsDialogClose;
    }

    void onUnlockCarsDialogClose(IOSDialogResult result)
    {
        switch (result)
        {
            case IOSDialogResult.YES:
                Debug.Log("Yes button pressed");
                PaymentManager.buyItem(productId);
                break;

            case IOSDialogResult.NO:
                Debug.Log("No button pressed");
                break;
        }
        // Runs for every dialog result, so the buy menu closes whether or not a purchase was
        // started.
        HideBuyMenu();
    }
    /// <summary>
    /// Shows the offer for 8 seconds; then the timers close it and end the game, unless a purchase
    /// or its No-thanks button (HideBuyCrashProtections) comes first.
    /// </summary>
    public void ShowBuyCrashProtections()
    {
        Invoke("HideBuyCrashProtections", 8);
        Invoke("DoGameOver", 8);
        panelBuyCrashProtections.SetActive(true);
    }
    public void HideBuyCrashProtections()
    {
        // Both pending timers are cancelled before DoGameOver is called directly, so a button
        // press ends the game only once and the timer cannot end it a second time.
        CancelInvoke("HideBuyCrashProtections");
        CancelInvoke("DoGameOver");

        panelBuyCrashProtections.SetActive(false);
        DoGameOver();
    }
    /// <summary>
    /// Closes the offer and stops both timers but leaves the run going.
    /// </summary>
    public void HideBuyCrashProtectionsNoGameOver()
    {
        CancelInvoke("HideBuyCrashProtections");
        CancelInvoke("DoGameOver");
        panelBuyCrashProtections.SetActive(false);
    }
    public void Buy3CrashProtections()
    {
        productId = "com.valnodex.dronecityracing.free.threeprotections";
        IOSDialog.Create("Crash protections", "Do you want to buy 3 crash protections?").OnComplete += onCrashProtectionsDialogClose;
    }

    public void BuyUnlimitedCrashProtections()
    {
        productId = "com.valnodex.dronecityracing.free.unlimitedprotection";
        IOSDialog.Create("Crash protections", "Do you want to buy unlimited crash protections?").OnComplete += onCrashProtectionsDialogClose;
    }
    void onCrashProtectionsDialogClose(IOSDialogResult result)
    {
        switch (result)
        {
            case IOSDialogResult.YES:
                Debug.Log("Yes button pressed");
                PaymentManager.buyItem(productId);
                break;

            case IOSDialogResult.NO:
                Debug.Log("No button pressed");
                // Declining puts Time.timeScale back to 1. Accepting leaves it as it is and hands
                // productId to PaymentManager.
                Time.timeScale = 1;
                break;
        }
    }

    void OnStart()
    {
        // To start a game, we need to move out our GUI camera, disable our menu panel
        // and enabling our game panel
        guiCamera.orthographicSize = 0;
        panelMenu.SetActive(false);
        panelGame.SetActive(true);
        // before we begin our game, we need to zoom out our camera
        StartCoroutine(ZoomCamera());
    }

    /// <summary>
    /// Adds fixedDeltaTime on each physics step. With a step of 0.02 the loop runs until time
    /// reaches about 1.02, so the last value set inside the loop can pass 1. The line after the
    /// loop pins the size back to exactly 1.
    /// </summary>
    IEnumerator ZoomCamera()
    {
        float time = 0;
        float length = 1;

        // We zoom our GUI camera out from orthorgrapicSize 0 to 1 during one second
        while (time <= length)
        {
            time += Time.fixedDeltaTime;
            guiCamera.orthographicSize = time / length;
            yield return new WaitForFixedUpdate();
        }

        guiCamera.orthographicSize = 1;
    }

    public void ResetPlayer()
    {
        // Moves the bike 3 units back along its own forward axis, away from what it hit, then
        // clears its speed and dead state before play resumes.
        Vector3 pos = GameManager.instance.bike.transform.forward * -3;
        GameManager.instance.bike.transform.position = GameManager.instance.bike.transform.position + pos;
        GameManager.instance.bikeBehaviour.speed = 0;
        GameManager.instance.bikeBehaviour.dead = false;
        GameManager.instance.bikeBehaviour.animator.SetBool("dead", false);

        Resume();
    }

    public void GameOver()
    {
        // With no checkpoint time left, the run ends at once and no crash protection is used.
        if (PlayerStats.instance.checkPointTime <= 0)
        {
            DoGameOver();
            return;
        }
        // At -1 the player is reset without the count going down.
        if (GameManager.instance.CrashProtections == -1)
        {
            // Cancelling first means several crashes within one second still lead to a single
            // reset.
            CancelInvoke("ResetPlayer");
            Invoke("ResetPlayer", 1);



            return;
        }

        if (GameManager.instance.CrashProtections > 0)
        {
            GameManager.instance.CrashProtections--;
            CancelInvoke("ResetPlayer");
            Invoke("ResetPlayer", 1);

            return;
        }

        // Only when no protections are left does the buy offer appear. Its timers then end the
        // game after 8 seconds if the player does nothing.
        if (GameManager.instance.CrashProtections == 0)
        {
            ShowBuyCrashProtections();
            return;
        }
    }

    public void DoGameOver()
    {
        AdsManager.instance.ShowAd(AdsManager.AdPlacement.GameOver);
        panelGame.SetActive(false);
        GameManager.instance.EndGame();
        // The summary panel appears one second after the game panel is hidden.
        StartCoroutine(HideUiforSec());
       
    }

    IEnumerator HideUiforSec()
    {
        yield return new WaitForSeconds(1f);
        ShowGameOver();
    }

    public void ShowGameOver()
    {
        panelSummary.SetActive(true);
        // The score adds score, totalTime and topSpeed. For example, 2500 + 60 + 100 gives "2660".
        // The same score of 2500 shows as "2.50" km, and a topSpeed of 100 shows as "160".
        summaryScore.text = (PlayerStats.instance.score + PlayerStats.instance.totalTime + PlayerStats.instance.topSpeed).ToString("0");
        summaryKm.text = ((PlayerStats.instance.score) / 1000f).ToString("0.00");
        summaryTopSpeed.text = (PlayerStats.instance.topSpeed * 1.6f).ToString("0");
        // Seconds are padded to two digits, so 3 minutes and 7 seconds shows as "3:07".
        summaryTime.text = PlayerStats.instance.displayMinutes + ":" + PlayerStats.instance.displaySeconds.ToString("00");
    }

    public void Pause()
    {
        panelGame.SetActive(false);
        panelPause.SetActive(true);
        GameManager.instance.PauseGame();
    }

    public void Resume()
    {
        panelPause.SetActive(false);
        panelGame.SetActive(true);
        GameManager.instance.ResumeGame();
    }

    public void Restart()
    {
        panelPause.SetActive(false);
        panelSummary.SetActive(false);
        panelGame.SetActive(true);
        GameManager.instance.Restart();
    }

    public void MainMenu()
    {
        panelPause.SetActive(false);
        panelSummary.SetActive(false);
        panelMenu.SetActive(true);
        UpdateSelectedBike();
        GameManager.instance.EndGame();
    }

    /// <summary>
    /// The "selected" flag is true only on the animator whose index equals
    /// GameManager.selectedMotor.
    /// </summary>
    public void UpdateSelectedBike()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            if (i == GameManager.instance.selectedMotor)
            {
                animators[i].animator.SetBool("selected", true);
            }
            else
            {
                animators[i].animator.SetBool("selected", false);
            }
        }
    }

    public void ShowRewardAds()
    {
        AdsManager.instance.ShowAd(AdsManager.AdPlacement.Reward);
    }

    public void PreviousCar()
    {
        // Hides the objects for the current index, steps down, and wraps from 0 to the last index.
        // For example, with 5 cars, 0 becomes -1 and then 4. It then shows the objects for the new
        // index, tells GameManager, and refreshes the animators and lock indicators.
        if (GameManager.instance.selectedMotor >= 0)
        {
            // Children named "Bike n" and "select n" must exist under LoadingLstCar for every car
            // index n.
            LoadingLstCar.transform.FindChild("Bike " + GameManager.instance.selectedMotor).gameObject.SetActive(false);
            LoadingLstCar.transform.FindChild("select " + GameManager.instance.selectedMotor).gameObject.SetActive(false);
            GameManager.instance.selectedMotor--;

            if (GameManager.instance.selectedMotor < 0)
            {
                GameManager.instance.selectedMotor = GameManager.instance.unlockedCars.Length - 1;
            }

            LoadingLstCar.transform.FindChild("Bike " + GameManager.instance.selectedMotor).gameObject.SetActive(true);
            LoadingLstCar.transform.FindChild("select " + GameManager.instance.selectedMotor).gameObject.SetActive(true);

            GameManager.instance.OnMotorSelect(GameManager.instance.selectedMotor);
            GUIController.instance.UpdateSelectedBike();

            SetUnLock(GameManager.instance.selectedMotor);
        }
    }

    public void NextCar()
    {
        if (GameManager.instance.selectedMotor <= GameManager.instance.unlockedCars.Length - 1)
        {
            LoadingLstCar.transform.FindChild("Bike " + GameManager.instance.selectedMotor).gameObject.SetActive(false);
            LoadingLstCar.transform.FindChild("select " + GameManager.instance.selectedMotor).gameObject.SetActive(false);

            GameManager.instance.selectedMotor++;

            // Stepping past the last index wraps to 0. For example, with 5 cars, 4 becomes 5 and
            // then 0.
            if (GameManager.instance.selectedMotor > GameManager.instance.unlockedCars.Length - 1)
            {
                GameManager.instance.selectedMotor = 0;
            }

            LoadingLstCar.transform.FindChild("Bike " + GameManager.instance.selectedMotor).gameObject.SetActive(true);
            LoadingLstCar.transform.FindChild("select " + GameManager.instance.selectedMotor).gameObject.SetActive(true);

            GameManager.instance.OnMotorSelect(GameManager.instance.selectedMotor);
            GUIController.instance.UpdateSelectedBike();
            SetUnLock(GameManager.instance.selectedMotor);
        }
    }

    /// <summary>
    /// The unlock button and the bike's "Label" child are shown only while unlockedCars[index] is
    /// false.
    /// </summary>
    void SetUnLock(int index)
    {
        ButtonLstCar.transform.FindChild("Button - Unlock").gameObject.SetActive(!GameManager.instance.unlockedCars[index]);
        LoadingLstCar.transform.FindChild("Bike " + index).FindChild("Label").gameObject.SetActive(!GameManager.instance.unlockedCars[index]);
    }
}
