/*
 * Builds each example scene against the stubbed engine and checks what the scripts leave behind:
 * which clicks the mask takes, a single forced EventSystem, the daily level lock and its saved
 * time, and the water's light and per-camera reflection. The stubbed object registry and
 * PlayerPrefs are static, so anything one test creates stays visible to the tests that follow.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Water;
using Xunit;

// One class, so that the tests share the engine stand-in's static state one after another.
public class ScriptTests
{
	[Fact]
	public void ClickMaskTakesOnlyOpaqueClicksAndLogsAnUnreadableTexture()
	{
		var mask = Scene.ClickMask(true);
		Assert.False(mask.IsRaycastLocationValid(new(95, 100), null));
		Assert.True(mask.IsRaycastLocationValid(new(105, 100), null));

		var (stderr, error) = (Console.Error, new StringWriter());
		Console.SetError(error);
		Scene.ClickMask(false);
		Console.SetError(stderr);
		Assert.Contains("not readable", error.ToString());
	}

	[Fact]
	public void EventSystemCheckersLeaveOneForcedEventSystem()
	{
		var eventSystem = Assert.Single(Scene.EventSystems());
		Assert.True(eventSystem.GetComponent<StandaloneInputModule>().forceModuleActive);
	}

	[Fact]
	public void DailyLevelLocksForTheWaitAndAfterEachClick()
	{
		// The saved time lives in static PlayerPrefs, so a value left by an earlier test in this
		// process is cleared first.
		PlayerPrefs.DeleteKey("LastDailyLevelPlayd");
		var timer = Scene.DailyLevel(3725900);
		Assert.Same(timer._inactiveBtnSprite, timer._dailyLevelBtnImg.sprite);
		timer.gameObject.SendMessage("Update");
		Assert.Equal("1:02:05", timer._inactiveBtnTxt.text);

		var played = long.Parse(PlayerPrefs.GetString("LastDailyLevelPlayd"));
		// With the wait cut to 1 and a 2 ms sleep, the next Update finds the wait already over.
		timer._waitTime = 1;
		Thread.Sleep(2);
		timer.gameObject.SendMessage("Update");
		Assert.Same(timer._activeBtnSprite, timer._dailyLevelBtnImg.sprite);
		timer.DailyLevelBtnClick();
		Assert.False(timer._dailyLevelBtn.interactable);
		Assert.True(long.Parse(PlayerPrefs.GetString("LastDailyLevelPlayd")) > played);
	}

	[Fact]
	public void WaterKeepsItsLightAndReflectsEachCamera()
	{
		var (tile, material) = Scene.Water(false);
		Assert.Equal(new Vector3(0, -0.8f, 0.6f), material.GetVector("_WorldLightDir"));
		Assert.Same(material, tile.sharedMaterial);
		// Camera (1, 5, 0) mirrored in the tile's plane y = 1.
		Assert.Equal(new Vector3(1, -3, 0), Scene.ReflectionCamera(material).position);
		Assert.Equal(new Vector3(0, 0.6f, 0.8f), Scene.ReflectionCamera(material).forward);
	}

	[Fact]
	public void TwoLoneTilesEachGetTheirOwnReflection()
	{
		var (_, first) = Scene.Water(true);
		var (_, second) = Scene.Water(true);
		Assert.NotSame(first.GetTexture("_ReflectionTex"), second.GetTexture("_ReflectionTex"));
	}
}
