// Does the engine's part: builds the scripts' objects, sends the engine's messages, prints results.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Water;

// Two EventSystemChecker objects are added before the count is taken, and events[0] needs at least
// one EventSystem to remain; an empty array throws here.
var events = Scene.EventSystems();
Console.WriteLine($"EventSystems: {events.Length}, forced active: {events[0].GetComponent<StandaloneInputModule>().forceModuleActive}");

var mask = Scene.ClickMask(true);
// The button spans x 90 to 110 around its centre at 100, so the stub maps screen x 95 to local x
// -5, over the transparent left pixel, and 105 to local x 5, over the opaque right pixel.
Console.WriteLine($"Click taken, transparent side: {mask.IsRaycastLocationValid(new(95, 100), null)}, opaque side: {mask.IsRaycastLocationValid(new(105, 100), null)}");

var timer = Scene.DailyLevel(3000);
// The Thread.Sleep sits in the increment clause, so it runs after each frame's body; frames 0 to 3
// send Update and frame 4 sends the click.
for (int frame = 0; frame < 5; frame++, Thread.Sleep(1000))
{
	timer.gameObject.SendMessage(frame < 4 ? "Update" : "DailyLevelBtnClick");
	Console.WriteLine($"Daily level interactable: {timer._dailyLevelBtn.interactable}, countdown: {timer._inactiveBtnTxt.text}");
}

var (tile, material) = Scene.Water(false);
Console.WriteLine($"Light on the water: {material.GetVector("_WorldLightDir")}, tile draws it: {tile.sharedMaterial == material}, reflection camera at {Scene.ReflectionCamera(material).position}");

public static class Scene
{
	public static EventSystem[] EventSystems()
	{
		new GameObject("Canvas").AddComponent<EventSystemChecker>();
		new GameObject("Menu").AddComponent<EventSystemChecker>();
		return UnityEngine.Object.FindObjectsOfType<EventSystem>();
	}

	// Its pivot is its centre; its sprite is opaque on the right.
	public static AlphaButtonClickMask ClickMask(bool readable)
	{
		var texture = new Texture2D(2, 1);
		texture.SetPixels32(new[] { new Color32(), new Color32 { a = 255 } });
		// With readable false, Apply marks the texture unreadable, so every later pixel read
		// throws UnityException.
		texture.Apply(false, !readable);
		var button = new GameObject("Button");
		var rect = button.AddComponent<RectTransform>();
		(rect.position, rect.sizeDelta) = (new(100, 100, 0), new(20, 10));
		button.AddComponent<Image>().sprite = new() { texture = texture, rect = new(0, 0, 2, 1) };
		var mask = button.AddComponent<AlphaButtonClickMask>();
		button.SendMessage("Start");
		return mask;
	}

	public static DailyLevelTimer DailyLevel(float waitTime)
	{
		var button = new GameObject("Daily Level");
		var timer = button.AddComponent<DailyLevelTimer>();
		(timer._waitTime, timer._dailyLevelBtn, timer._dailyLevelBtnImg) = (waitTime, button.AddComponent<Button>(), button.AddComponent<Image>());
		(timer._activeBtnTxt, timer._inactiveBtnTxt) = (new GameObject("Play").AddComponent<Text>(), new GameObject("Wait").AddComponent<Text>());
		(timer._activeBtnSprite, timer._inactiveBtnSprite) = (new(), new());
		button.SendMessage("Start");
		return timer;
	}

	// Lit water with a tile at height 1, its own object when lone, drawn by a camera above it.
	public static (Renderer, Material) Water(bool lone)
	{
		var water = new GameObject("Water");
		var material = water.AddComponent<WaterBase>().sharedMaterial = new();
		water.AddComponent<PlanarReflection>();
		var light = water.AddComponent<SpecularLighting>().specularLight = new GameObject("Light").transform;
		light.forward = new(0, -0.8f, 0.6f);
		// When lone, the tile's renderer sits on the water object itself; otherwise a child object
		// at height 1 carries it.
		var tile = lone ? water : new GameObject("Tile");
		(tile.transform.parent, tile.transform.position) = (lone ? null : water.transform, new(0, 1, 0));
		var renderer = tile.AddComponent<Renderer>();
		tile.AddComponent<WaterTile>();
		water.SendMessage("Start");
		tile.SendMessage("Start");
		water.SendMessage("Update");
		var camera = new GameObject("Camera").AddComponent<Camera>();
		(camera.transform.position, camera.transform.forward) = (new(1, 5, 0), new(0, -0.6f, 0.8f));
		// Render reaches the tile's OnWillRenderObject, and PlanarReflection mirrors this camera
		// in the tile's plane y = 1: position (1, 5, 0) becomes (1, 5 - 2 * 4, 0) = (1, -3, 0),
		// and forward (0, -0.6, 0.8) becomes (0, 0.6, 0.8).
		camera.Render();
		return (renderer, material);
	}

	/// <summary>
	/// Picks the camera that renders into the material's _ReflectionTex; with no match Array.Find
	/// gives null and reading .transform throws.
	/// </summary>
	public static Transform ReflectionCamera(Material water) =>
		Array.Find(UnityEngine.Object.FindObjectsOfType<Camera>(), c => c.targetTexture == water.GetTexture("_ReflectionTex")).transform;
}
