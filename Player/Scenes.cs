/*
 * Builds each scene's objects in code whenever the engine loads that scene. Register pairs each
 * scene name with a build method. Each builder makes the cameras, the screen's script and the
 * objects that script reads, and sets them on the script's fields. The helpers build on one
 * another: Obj makes a named, placed object; Box adds a scale and a box collider; SpriteBox adds a
 * sprite tagged "Button"; Button adds a DialogButton that holds its normal and pressed sprites.
 * Objects that start hidden are built first and then deactivated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The game's scenes in build order, each built with the objects its scripts find by name or tag,
	/// hold in inspector fields or touch. HUD objects stand at their screen point (one world unit a
	/// pixel); the level's world lies at negative x, off the screen.
	/// </summary>
	public static class Scenes
	{
		public static void Register()
		{
			// Each call builds the same list again, so both Program.Main and Commands.Start can
			// call it.
			Engine.scenes = new[]
			{
				Scene("MainMenuScene", MainMenu),
				Scene("Car Selection Scene", CarSelection),
				Scene("Level1", Level1),
				Scene("InstructionScene", () => Obj("Instruction", 0, 0).AddComponent<PlayClick>()),
				Scene("LevelSelectionScene", LevelSelection),
			};
		}

		/// <summary>
		/// A name paired with the method that fills a fresh scene.
		/// </summary>
		static KeyValuePair<string, Action> Scene(string name, Action build)
		{
			return new KeyValuePair<string, Action>(name, build);
		}

		static void MainMenu()
		{
			Cameras();
			// The menu script and its two clips sit on one object at the origin.
			var menu = Obj("MainMenu", 0, 0).AddComponent<MainMenuSceneScript>();
			menu.Menubackground = Clip("Menubackground");
			menu.sound_touch = Clip("touch");
			Button("PlayButton", 480, 320, 200, 80);
			Button("FeedbackButton", 120, 80, 80, 80);
			Button("MoreButton", 240, 80, 80, 80);
			Button("TopappsButton", 360, 80, 80, 80);
			Button("LeaderBoard", 600, 80, 80, 80);
			// OnImage and OffImage are the same 80×80 size as the MusicButton sprite.
			menu.MusicButton = SpriteBox("MusicButton", 720, 80, 80, 80);
			menu.OnImage = new Sprite("music_on", 80, 80);
			menu.OffImage = new Sprite("music_off", 80, 80);
			menu.settings = SpriteBox("settings", 840, 80, 80, 80);
			// texture1 is the sprite settings already shows, so the unpressed look matches its
			// start; ButtonTests expects "settings_pressed" only while the mouse is held over it.
			var settingsButton = menu.settings.AddComponent<Dailogesbutton>();
			settingsButton.texture1 = menu.settings.GetComponent<SpriteRenderer>().sprite;
			settingsButton.texture2 = new Sprite("settings_pressed", 80, 80);
			// drivingstyle holds the two choices as children, so deactivating it hides steering
			// and tilt with it.
			menu.drivingstyle = Obj("drivingstyle", 0, 0);
			menu.steering = SpriteBox("steering", 380, 480, 160, 80, menu.drivingstyle);
			menu.tilt = SpriteBox("tilt", 580, 480, 160, 80, menu.drivingstyle);
			menu.drivingstyle.SetActive(false);
			menu.Lights = Obj("Lights", 480, 600);
		}

		static void CarSelection()
		{
			Cameras();
			var screen = Obj("CarSelection", 0, 0);
			screen.AddComponent<AudioSource>();
			var script = screen.AddComponent<CarSelectionSceneScript>();
			script.skin_button_next = Skin("next", 64, 64);
			script.skin_button_prev = Skin("prev", 64, 64);
			script.skin_button_back = Skin("back", 160, 60);
			script.skin_button_play = Skin("play", 160, 60);
			script.box_cash = Texture("box_cash", 120, 50);
			script.bar_steering = Texture("bar_steering", 200, 20);
			script.bar_steering_back = Texture("bar_steering_back", 210, 30);
			script.bar_engine_back = Texture("bar_engine_back", 210, 30);
			script.texture_lock = Texture("lock", 64, 64);
			// The three trucks stand at the same point; CarSelectionTests expects only the
			// selected one to be active.
			script.cars = new[] { Obj("bus1", 480, 300), Obj("bus2", 480, 300), Obj("bus3", 480, 300) };
			script.texture_loading = Obj("loading", 480, 320);
			// Only the first loading object starts hidden; loading2 is left active.
			script.texture_loading.SetActive(false);
			script.texture_loading2 = Obj("loading2", 480, 320);
			script.sound_touch = Clip("touch");
			Button("BuyButton", 880, 560, 120, 60);
			// The timer's duration is left at zero here; CarSelectionTests sets it.
			Obj("Timer", 0, 0).AddComponent<Timer>();
		}

		static void LevelSelection()
		{
			Cameras();
			var screen = Obj("LevelSelection", 0, 0);
			screen.AddComponent<AudioSource>();
			var script = screen.AddComponent<LevelSelectionSceneScript>();
			script.sound_touch = Clip("touch");
			// Arrays for 21 levels: a picture and a lock for each.
			script.LevelPictures = new GameObject[21];
			script.Locks = new GameObject[21];
			for (int i = 0; i < 21; i++)
			{
				// Seven columns 120 apart and rows 130 apart from the top; for example, i = 8 is
				// column 1, row 1, at (240, 370), named LevelPicture9.
				float x = 120 + i % 7 * 120, y = 500 - i / 7 * 130;
				script.LevelPictures[i] = SpriteBox("LevelPicture" + (i + 1), x, y, 100, 100);
				// At z −1, each lock stands nearer the cameras at z −10 than its picture at z 0.
				script.Locks[i] = Obj("Lock" + (i + 1), x, y, -1);
				script.Locks[i].SetActive(false);
			}
			// The dialogue's first child is its OK button, in front of the pictures.
			script.levelLockedDialogue = Obj("LevelLockedDialogue", 480, 320, -5);
			// The OK box is parented to the dialogue, so hiding the dialogue also hides the
			// button.
			Box("LevelLockedOk", 480, 250, -5, 120, 60, 1, script.levelLockedDialogue);
			script.levelLockedDialogue.SetActive(false);
			script.Backbutton = SpriteBox("BackButton", 80, 60, 100, 60);
			script.loading = Obj("loading", 480, 320);
			script.loading.SetActive(false);
			Button("BuyButton", 880, 60, 120, 60);
		}

		static void Level1()
		{
			// Level1 has no main camera; this HUD camera is the one handed to ArrowControls.
			var hudCamera = Obj("HUDCamera", 480, 320, -10, null, "HUDCamera").AddComponent<Camera>();
			var gamePlay = Obj("GamePlay", 0, 0, 0, null, "GamePlay");
			var game = gamePlay.AddComponent<GamePlayScript>();
			// GamePlayScript.Start fetches GameTimer with GetComponent on its own object, so both
			// must sit on GamePlay.
			gamePlay.AddComponent<GameTimer>();
			// Eight passengers, each with a destination whose "Parking" box the truck stops over.
			for (int i = 1; i <= 8; i++)
			{
				// Pair i stands at x −1000 + 30i, so the first is at −970 and the eighth at −760;
				// the passenger is at z 40, and its destination is at z 30 above a 6 × 0.5 × 8
				// Parking trigger box.
				var passenger = Obj("Passenger" + i, -1000 + 30 * i, 2, 40);
				var destination = Obj("Passenger_Destination" + i, -1000 + 30 * i, 0, 30);
				Box("Parking", -1000 + 30 * i, 0, 30, 6, 0.5f, 8, destination);
				// Only the first pair starts active; GameplayTests checks that each drop passes
				// the turn to the next pair.
				passenger.SetActive(i == 1);
				destination.SetActive(i == 1);
				// The fields are numbered, so they are set by name; the name must match a public
				// field of GamePlayScript, or GetField returns null and SetValue throws.
				typeof(GamePlayScript).GetField("Passenger" + i).SetValue(game, passenger);
				typeof(GamePlayScript).GetField("Passenger_Destination" + i).SetValue(game, destination);
			}

			// The truck's root carries the collider, the Rigidbody, the Car and the control
			// scripts, and every other part of the truck is its child.
			var truck = Box("Truck", -1000, 2, 0, 2, 2, 4, null, "Boats");
			truck.AddComponent<Rigidbody>().mass = 1000;
			Box("Body", -1000, 2, 0, 2, 2, 4, truck, "whatever");
			// The bumper is 2.5 units ahead of the truck's centre, so with the truck at z 97 it
			// reaches z 99.5, near the wall at z 100.
			Box("Bumper", -1000, 2, 2.5f, 2, 1, 1, truck, "Collider").AddComponent<CollisionDetection>();
			Obj("arrow_new", -1000, 4, 0, truck);
			var car = truck.AddComponent<Car>();
			car.wheelColliders = new Transform[4];
			car.wheels = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				// i % 2 gives x −1001 or −999; wheels 1 and 2 are at the front (z 1.5) and wheels
				// 3 and 4 at the rear (z −1.5), which is the order GameplayTests relies on.
				float x = -1001 + i % 2 * 2, z = i < 2 ? 1.5f : -1.5f;
				var wheelCollider = Obj("WheelCollider" + (i + 1), x, 1, z, truck);
				wheelCollider.AddComponent<WheelCollider>();
				car.wheelColliders[i] = wheelCollider.transform;
				car.wheels[i] = Obj("Wheel" + (i + 1), x, 1, z, truck).transform;
			}
			truck.AddComponent<Detection>();
			var arrows = truck.AddComponent<ArrowControls>();
			// The arrows stand at their screen points, not under the truck, where the HUD camera
			// and the touches reach them.
			arrows.ArrowLeft = Box("ArrowLeft", 100, 100, 0, 120, 120, 1);
			arrows.ArrowRight = Box("ArrowRight", 860, 100, 0, 120, 120, 1);
			arrows.HudCamera = hudCamera;

			// A trigger zone 100 units behind the truck along x, away from the passengers.
			Box("ParkingZone", -1100, 2, 0, 10, 4, 10, null, null, true).AddComponent<Parking>();
			var coinParent = Obj("CoinParent", -1000, 2, -50);
			coinParent.AddComponent<Animation>();
			// The coin is a trigger under CoinParent, which carries the Animation played on
			// collection.
			var coin = Box("Coin", -1000, 2, -50, 1, 1, 1, coinParent, null, true).AddComponent<CoinScript>();
			coin.IsRotate = true;
			// The coin's timer fires after 30 seconds, when an uncollected coin goes away.
			var coinTimer = Obj("CoinTimer", 0, 0).AddComponent<Timer>();
			coinTimer.duration = 30;
			coin.SetTimer(coinTimer);
			// The wall is 100 units ahead of the truck along z, for the bumper to hit.
			Box("Wall", -1000, 2, 100, 20, 4, 2);
			var character = Box("Character", -1050, 2, 0, 2, 4, 2, null, null, true);
			character.AddComponent<CharacterCollider>();
			character.AddComponent<CharacterMovement>();
		}

		static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null, string tag = null)
		{
			var g = new GameObject(name);
			// The position is set after parenting and is a world position, so children are placed
			// by absolute coordinates, not offsets.
			if (parent != null) g.transform.parent = parent.transform;
			g.transform.position = new Vector3(x, y, z);
			// Objects keep the default tag unless one is given.
			if (tag != null) g.tag = tag;
			return g;
		}

		static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, GameObject parent = null, string tag = null, bool trigger = false)
		{
			var g = Obj(name, x, y, z, parent, tag);
			// The scale carries the box's size; width, height and depth are in world units, which
			// for HUD boxes are pixels.
			g.transform.localScale = new Vector3(width, height, depth);
			// A trigger box reports overlaps instead of blocking bodies.
			g.AddComponent<BoxCollider>().isTrigger = trigger;
			return g;
		}

		/// <summary>A sprite of the given pixel size at a screen point, with a box as large.</summary>
		static GameObject SpriteBox(string name, float x, float y, float width, float height, GameObject parent = null)
		{
			// A SpriteBox is always tagged "Button", at z 0, with depth 1.
			var g = Box(name, x, y, 0, width, height, 1, parent, "Button");
			g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
			return g;
		}

		static void Button(string name, float x, float y, float width, float height)
		{
			// Each menu button gets a DialogButton with its sprite as texture1 and a sprite named
			// with a "_pressed" suffix as texture2, which ButtonTests checks by name.
			var button = SpriteBox(name, x, y, width, height).AddComponent<DialogButton>();
			button.hasTexture = true;
			button.texture1 = button.GetComponent<SpriteRenderer>().sprite;
			button.texture2 = new Sprite(name + "_pressed", width, height);
		}

		static void Cameras()
		{
			// Both cameras stand at the centre of the 960 × 640 screen, ten units in front of it.
			Obj("Main Camera", 480, 320, -10, null, "MainCamera").AddComponent<Camera>();
			Obj("HUDCamera", 480, 320, -10, null, "HUDCamera").AddComponent<Camera>();
		}

		static AudioClip Clip(string name) { return new AudioClip { name = name }; }

		/// <summary>
		/// A texture holding only a name and a size, enough for drawn GUI lines such as "64x64
		/// lock".
		/// </summary>
		static Texture2D Texture(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

		static GUISkin Skin(string name, int width, int height)
		{
			var skin = new GUISkin { name = name };
			// The skin's only content is its button background, named like the skin.
			skin.button.normal.background = Texture(name, width, height);
			return skin;
		}
	}
}
