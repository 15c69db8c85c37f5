/*
 * Builds the Examples scene in code by adding example components to fresh objects under one root
 * and setting their fields. Objects that a click or drop must reach also get a BoxCollider. The
 * picture path comes from the environment variable when it is set. Otherwise it comes from a fixed
 * file under the program's base directory. The path is then turned into a file URI for
 * DownloadTexture to read.
 */
using System;
using System.IO;
using UnityEngine;
using static Ui;

/// <summary>
/// One short example of the NGUI example components, opened with `load Examples`. DownloadTexture
/// reads the file that KANA_EXAMPLE_IMAGE names (a file on this machine), by default a picture
/// beside the program.
/// </summary>
public static class ExamplesScene
{
	public const string ImageVariable = "KANA_EXAMPLE_IMAGE";

	public static void Build()
	{
		GameObject root = Obj("Examples");
		// A collider is added because Player's click refuses any object without an enabled
		// BoxCollider.
		LoadLevelOnClick back = Label("BackHome", root, "回到 Home", 0, 800).gameObject.AddComponent<LoadLevelOnClick>();
		back.levelName = "Home";
		back.gameObject.AddComponent<BoxCollider>();
		UILabel link = Label("Link", root, "看看[url=https://example.com/kana]假名表[/url]", 0, 650);
		link.gameObject.AddComponent<BoxCollider>();
		link.gameObject.AddComponent<OpenURLOnClick>();

		Transform ball = Sprite("Ball", root, "ball", 300, 400).transform;
		// Sprite placed the ball at z 0. This line moves it to z -300, off the plane the Eye
		// object sits in.
		ball.localPosition = new Vector3(300, 400, -300);
		Obj("Eye", root, 0, 400).AddComponent<LookAtTarget>().target = ball;
		Obj("Camera", root).AddComponent<PanWithMouse>();

		// The placed object is built with a null parent inside Engine.BuildPrefab, so it is not
		// part of the Examples tree. The item keeps it as the prefab it drops.
		GameObject placed = Engine.BuildPrefab(() => Sprite("Placed", null, "item_placed").gameObject);
		ExampleDragDropItem item = Sprite("Item", Obj("Shelf", root, -300, 0), "item").gameObject.AddComponent<ExampleDragDropItem>();
		item.prefab = placed;
		item.gameObject.AddComponent<BoxCollider>();
		ExampleDragDropSurface surface = Sprite("Surface", root, "surface", 300, 0).gameObject.AddComponent<ExampleDragDropSurface>();
		surface.rotatePlacedObject = true;
		surface.transform.localRotation = Quaternion.Euler(0, 30, 0);

		UIColorPicker picker = Add<UIColorPicker>("Picker", root, -300, -300);
		SetColorPickerColor swatch = Sprite("Swatch", root, "swatch", 300, -300).gameObject.AddComponent<SetColorPickerColor>();
		EventDelegate.Add(picker.onChange, swatch.SetToCurrent);

		string image = Environment.GetEnvironmentVariable(ImageVariable);
		// An empty value counts as unset and also falls back to the default picture.
		if (string.IsNullOrEmpty(image)) image = Path.Combine(AppContext.BaseDirectory, "Resources", "Textures", "Pet", "rabbit_1_1.png");
		Add<UITexture>("Photo", root, 0, -600).gameObject.AddComponent<DownloadTexture>().url = new Uri(image).AbsoluteUri;

		// Keeper has no parent, so it is a scene root of its own, outside Examples.
		Label("Keeper", null, "我會留下來", 0, -800).gameObject.AddComponent<NotDestroyOnLoad>();
	}
}
