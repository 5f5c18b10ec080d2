using System;
using UnityEngine;

/// <summary>
/// Holds the vehicles, their unlocks and the crash protections, and starts, pauses and ends the
/// race.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
    public static event Action onGameStartEvent;    // Raised when a race starts
    public static event Action onGameEndEvent;      // Raised when a race ends

    public GameObject[] bikes;              // One scene object per vehicle, inactive until raced
    public Transform spawnPoint;            // Where every race starts
    public bool[] unlockedCars;             // Which vehicles may be raced
    public int CrashProtections;            // Respawns left; -1 is unlimited
    public int selectedMotor;               // The vehicle the next race uses

    public GameObject bike;                 // The raced vehicle, null outside a race
    public BikeBehaviour bikeBehaviour;     // Its behaviour, null outside a race

    /// <summary>
    /// The menu's Play button: a locked vehicle does not start.
    /// </summary>
    public void StartGame()
    {
        if (!unlockedCars[selectedMotor]) return;

        bike = bikes[selectedMotor];
        bike.transform.position = spawnPoint.position;
        bike.transform.rotation = spawnPoint.rotation;
        bike.SetActive(true);
        bikeBehaviour = bike.GetComponent<BikeBehaviour>();
        Time.timeScale = 1;

        if (onGameStartEvent != null) onGameStartEvent();
    }

    public void EndGame()
    {
        if (bike != null) bike.SetActive(false);
        bike = null;
        bikeBehaviour = null;
        Time.timeScale = 1;

        if (onGameEndEvent != null) onGameEndEvent();
    }

    public void Restart()
    {
        EndGame();
        StartGame();
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }

    public void OnMotorSelect(int index)
    {
        selectedMotor = index;
    }

    public void UnlockCar(int index)
    {
        unlockedCars[index] = true;
    }
}
