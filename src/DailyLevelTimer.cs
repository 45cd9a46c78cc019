/*
 * Gates a daily-level button on a cooldown stored in PlayerPrefs as a DateTime tick count. Awake
 * seeds the stored time on first run, and Start reads it and sets the button style. While the
 * button is disabled, Update polls IsDailyLevelReady to refresh the countdown or re-enable the
 * button. Clicking records the current time and disables the button again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyLevelTimer : MonoBehaviour {

	public float _waitTime;

	public Button _dailyLevelBtn;
	public Image _dailyLevelBtnImg;
	public Text  _activeBtnTxt;
	public Text  _inactiveBtnTxt;
	public Sprite _activeBtnSprite;
	public Sprite _inactiveBtnSprite;

	private ulong _lastDailyLevelPlayedTime;

	private String _dailyLevelBtnString = string.Empty;

	void Awake()
	{
	    // Seeding with the current time means a fresh install starts with the button locked for a
	    // full _waitTime.
	    if (!PlayerPrefs.HasKey("LastDailyLevelPlayd"))
	    {
            PlayerPrefs.SetString("LastDailyLevelPlayd", ((ulong)(DateTime.Now.Ticks)).ToString());
        }
	}

	void Start () 
	{
		if(PlayerPrefs.HasKey("LastDailyLevelPlayd"))
		{
			_lastDailyLevelPlayedTime = ulong.Parse(PlayerPrefs.GetString("LastDailyLevelPlayd"));

			if (!IsDailyLevelReady (out _dailyLevelBtnString))		
			{
				UpdateBtnStyle(false);
			}
			else 
			{
				UpdateBtnStyle(true);
			}

		}
		else 
		{
			UpdateBtnStyle(true);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_dailyLevelBtn.interactable == false) 
		{
			if(IsDailyLevelReady (out _dailyLevelBtnString))
			{
				UpdateBtnStyle(true);
			}
			else
			{
				_inactiveBtnTxt.text = _dailyLevelBtnString;
			}
		}
	}

	public void DailyLevelBtnClick()
	{
		_lastDailyLevelPlayedTime = (ulong)DateTime.Now.Ticks;
		PlayerPrefs.SetString("LastDailyLevelPlayd", _lastDailyLevelPlayedTime.ToString());
		UpdateBtnStyle (false);
	}

	public bool IsDailyLevelReady(out String timeString)
	{
		ulong now = ((ulong)(DateTime.Now.Ticks));

		ulong elapsedTicks = now - _lastDailyLevelPlayedTime;
		
		// Ticks are 100 ns, so dividing by 10,000 gives milliseconds; _waitTime is compared in
		// that unit, and timeLeft ends up in seconds.
		ulong elapsedTime = elapsedTicks / 1000 / 10;

		float timeLeft = (_waitTime - elapsedTime) / 1000.0f;
		
		if(timeLeft < 0)
		{
			timeString = string.Empty;
			return true;
		}

		// Formats H:MM:SS; e.g. _waitTime 3,600,000 with 600,000 ms elapsed gives timeLeft 3000
		// and "0:50:00".
		timeString = string.Empty;
		timeString += (((int)timeLeft) / 3600).ToString();
		timeLeft -= ((int)(timeLeft) / 3600) * 3600;
		timeString += (":" + ((int)(timeLeft) / 60).ToString("00")) ;
		timeString += (":" + ((int)(timeLeft)%60).ToString("00"));

		return false;
	}

	void UpdateBtnStyle(bool isActive)
	{
		if (isActive == true) 
		{
			_dailyLevelBtn.interactable = true;
			_activeBtnTxt.gameObject.SetActive(true);
			_inactiveBtnTxt.gameObject.SetActive(false);
			_dailyLevelBtnImg.sprite = _activeBtnSprite;
		}
		else
		{
			_dailyLevelBtn.interactable = false;
			_activeBtnTxt.gameObject.SetActive(false);
			_inactiveBtnTxt.gameObject.SetActive(true);
			_dailyLevelBtnImg.sprite = _inactiveBtnSprite;
		}
	}
}
