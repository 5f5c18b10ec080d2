/*
 * Tracks a run's elapsed time, score and checkpoint countdown, and writes them to UI labels each
 * frame along with speed, an rpm needle and crash protections. Awake gathers and orders the
 * scene's checkpoints. Reaching the expected checkpoint adds its seconds and starts a shrinking
 * "+N" popup. A game-start event resets all run state, and letting the checkpoint clock run out
 * ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerStats : SingletonBehaviour<PlayerStats>
{
	public UILabel scoreLabel;

	private int _score;
	public int score
	{
		get
		{
			return _score;
		}
		set
		{
			_score = value;
		}
	}

	public float startCheckpointTime = 45.0f;
	public float checkPointTime = 45.0f;
	
	public float topSpeed;
	
	public float totalTime;
	private int roundedSeconds;
	private int roundedSeconds2;
	
	public int displaySeconds;
	public int displayMinutes;
	
	public UILabel checkpointTimeLabel;
	
	public UILabel plusTimeLabel;
	
	private Vector3 plusTimeStartSize;
	
	public List<Checkpoint> checkpoints = new List<Checkpoint>();
	
	public UILabel crashProtectionsLabel;
	public UILabel speedLabel;
	public Transform rpmPivot;

	public int checkpointIdx = 0;

	void Awake()
	{
		score = 0;
		totalTime = 0;
		
		// Collects every Checkpoint in the scene and sorts them by GameObject name, so the names
		// decide the order in which they must be reached.
		foreach (Checkpoint item in FindObjectsOfType(typeof(Checkpoint)))
		{
			checkpoints.Add(item);
		}

		checkpoints.Sort((Checkpoint x, Checkpoint y) =>
		{
			return string.Compare(x.gameObject.name, y.gameObject.name);
		});


		plusTimeLabel.enabled = false;
		// Saved so each popup can restart from the original scale.
		plusTimeStartSize = plusTimeLabel.transform.localScale;
		GameManager.onGameStartEvent += GameStart;

		// Rests the needle at -90 degrees, the rpm-zero angle used in Update.
		rpmPivot.rotation = Quaternion.Euler(0, 180, -90);
    }
	
	void Update ()
	{
		totalTime += Time.deltaTime;
		
		// The cast truncates before rounding, so 59.7 seconds becomes 59, shown as 0 minutes 59
		// seconds.
		roundedSeconds = Mathf.CeilToInt((int)totalTime);
		
		displaySeconds = roundedSeconds % 60;
		displayMinutes = roundedSeconds / 60;
		
		// The shown score is the sum of points, elapsed seconds and top speed, printed as a whole
		// number.
		scoreLabel.text = (score + totalTime + topSpeed).ToString("0");
		
		checkPointTime -= Time.deltaTime;
		roundedSeconds = Mathf.CeilToInt((int)checkPointTime);
		checkpointTimeLabel.text = (roundedSeconds / 60).ToString("0") + ":" + (roundedSeconds % 60).ToString("00");
		
		// When the clock reaches zero while a bike exists, the bike is marked dead and the
		// game-over screen is requested.
		if (checkPointTime <= 0 && GameManager.instance.bike != null)
		{
			GameManager.instance.bike.GetComponent<BikeBehaviour>().dead = true;
			GUIController.instance.GameOver();
		}

		if (GameManager.instance.bike != null)
		{
			speedLabel.text = (GameManager.instance.bikeBehaviour.speed * 1.6f).ToString("0");
			// Maps rpm onto the needle angle: rpm 0 gives -90 degrees and rpm 1 gives 90.
			rpmPivot.rotation = Quaternion.Euler(0, 180, (GameManager.instance.bikeBehaviour.rpm * 180) - 90);
		}

		// A count of -1 means there is no limit.
		crashProtectionsLabel.text = GameManager.instance.CrashProtections == -1 ? "unlimited" : "" + GameManager.instance.CrashProtections;
	}
	
	public void TryToCheckPoint(Checkpoint checkpoint)
	{
		// Only the next checkpoint in sorted order counts, and others are ignored. With 3
		// checkpoints, index 2 wraps back to 0 after a hit.
		if (checkpoints[checkpointIdx] == checkpoint)
		{
			checkPointTime += checkpoint.baseSeconds;

			checkpointIdx += 1;
			checkpointIdx %= checkpoints.Count;
			
			plusTimeLabel.text = "+" + checkpoint.baseSeconds;
			StartCoroutine(CheckPointTime());
		}
	}
	
	IEnumerator CheckPointTime()
	{
		plusTimeLabel.transform.localScale = plusTimeStartSize;
		plusTimeLabel.enabled = true;
		
		Vector3 tmpSize = plusTimeStartSize;
		
		float time = 0.0f;

		// Runs for about one second of fixed steps, then hides the label.
		while (time <= 1)
		{
			// Shrinks both axes by 4 per second of fixed time, never below 1. A start scale of 3
			// reaches 1 after half a second.
			tmpSize.x -= Time.fixedDeltaTime * 4;
			tmpSize.x = Mathf.Clamp(tmpSize.x, 1, 100);
			
			tmpSize.y -= Time.fixedDeltaTime * 4;
			tmpSize.y = Mathf.Clamp(tmpSize.y, 1, 100);
			
			plusTimeLabel.transform.localScale = tmpSize;

			time += Time.fixedDeltaTime;
			yield return new WaitForFixedUpdate();
		}

		plusTimeLabel.enabled = false;
	}

	/// <summary>
	/// Called through the game-start event. It resets the run and refills the checkpoint clock.
	/// </summary>
	void GameStart()
	{
		score = 0;
		topSpeed = 0;
		totalTime = 0;
		checkpointIdx = 0;
		rpmPivot.rotation = Quaternion.Euler(0, 180, -90);
		checkPointTime = startCheckpointTime;
	}
}
