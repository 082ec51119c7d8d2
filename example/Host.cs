/*
 * Drives the engine from a script of text commands. The constructor registers and loads the start
 * scene, then runs one frame. After that, each input line becomes a wait, a UI click, a mouse
 * flick or press, a key, a trigger or collision message, or a screen print. Most commands set
 * input or send messages and then run exactly one frame through Frame. Frame steps the engine and
 * then sends OnTriggerStay for every pair kept in touching. touching is the only state carried
 * between lines: enter adds a pair and leave removes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Plays Unity's part: loads the start scene, runs frames and turns input lines into the player's
	/// input and the physics messages (see README).
	/// </summary>
	public class Host
	{
		// Colliders inside a trigger: both get OnTriggerStay each frame until they leave.
		private readonly List<KeyValuePair<GameObject, GameObject>> touching = new List<KeyValuePair<GameObject, GameObject>>();

		public Host(string scene)
		{
			Scenes.Register(scene);
			SceneManager.LoadScene(scene);
			// Load only builds the scene and calls Awake; this first frame runs Start and the
			// first Update, so the first command meets started behaviours.
			Frame();
		}

		public void Run(TextReader input)
		{
			for(string line = input.ReadLine(); line != null; line = input.ReadLine())
			{
				Run(line);
			}
		}

		public void Run(string line)
		{
			// Text after a # is dropped; a line left empty is neither echoed nor given a frame.
			line = line.Split('#')[0].Trim();
			if(line.Length == 0)
			{
				return;
			}
			Console.WriteLine("> " + line);
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch(words[0])
			{
				case "wait":
					// Seconds become whole frames: wait 1 gives 1 / 0.02 = 50 frames, while wait
					// 0.01 gives 0.5, which Math.Round takes to the even 0, so no frame runs; wait
					// skips the frame at the end.
					for(int frames = (int)Math.Round(Number(words[1]) / Engine.deltaTime); frames > 0; frames--)
					{
						Frame();
					}
					return;
				case "click":
					// The caption is cut from the line after the word click, so it may hold
					// spaces; a Button on the newest active object of that name is invoked, and
					// only when there is none does GUI.Click get the caption.
					string caption = line.Substring(6).Trim();
					Button button = Engine.Scene().LastOrDefault(go => go.name == caption)?.GetComponent<Button>();
					if(button != null)
					{
						button.onClick.Invoke();
						return;
					}
					GUI.Click(caption);
					break;
				case "flick":
					// The press is made at screen centre and held for one frame so FlickGesture
					// records its start; the move and release are seen in the frame run at the
					// end, 0.02 s later, so a move under 20 pixels fails as a flick.
					Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
					Input.SetMouseButton(true);
					Frame();
					Input.mousePosition += new Vector3(Number(words[1]), Number(words[2]), 0f);
					Input.SetMouseButton(false);
					break;
				case "press":
				case "release":
					Input.SetMouseButton(words[0] == "press");
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(words[1]));
					break;
				case "enter":
				case "leave":
				case "hit":
					// Both are named before any message, which may spawn a newer object of the same name.
					GameObject a = Named(words[1]);
					GameObject b = Named(words[2]);
					if(words[0] == "hit")
					{
						a.SendMessage("OnCollisionEnter", new Collision(b.GetComponent<Collider>()));
						b.SendMessage("OnCollisionEnter", new Collision(a.GetComponent<Collider>()));
					}
					else if(words[0] == "enter")
					{
						Send(a, b, "OnTriggerEnter");
						// Pairs keep the order given, and leave removes only pairs entered in that
						// same order, all of them at once.
						touching.Add(new KeyValuePair<GameObject, GameObject>(a, b));
					}
					else
					{
						Send(a, b, "OnTriggerExit");
						touching.RemoveAll(pair => pair.Key == a && pair.Value == b);
					}
					break;
				case "screen":
					PrintScreen();
					return;
				default:
					throw new ArgumentException("unknown input: " + line);
			}
			Frame();
		}

		public void Frame()
		{
			Engine.Step();
			// Stay is sent after the engine step, once per stored pair, so a pair entered twice
			// gets it twice each frame; pairs with a null side are dropped first.
			touching.RemoveAll(pair => pair.Key == null || pair.Value == null);
			foreach(KeyValuePair<GameObject, GameObject> pair in touching.ToList())
			{
				Send(pair.Key, pair.Value, "OnTriggerStay");
			}
		}

		// What is shown: the active UI texts, images and buttons, then the last OnGUI pass.
		public void PrintScreen()
		{
			foreach(GameObject go in Engine.Scene())
			{
				Text text = go.GetComponent<Text>();
				Image image = go.GetComponent<Image>();
				if(text != null)
				{
					Console.WriteLine("text " + go.name + ": " + text.text);
				}
				if(image != null)
				{
					// The fill is printed with at most two decimals in invariant culture, so 0.5
					// prints 0.5 and 1 prints 1; a missing sprite prints an empty name.
					Console.WriteLine("image " + go.name + ": " + (image.sprite == null ? "" : image.sprite.name) + " " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
				}
				if(go.GetComponent<Button>() != null)
				{
					Console.WriteLine("button " + go.name);
				}
			}
			foreach(string shown in GUI.shown)
			{
				Console.WriteLine(shown);
			}
		}

		// The newest active object of that name.
		private static GameObject Named(string name)
		{
			GameObject go = GameObject.Find(name);
			if(go == null)
			{
				throw new ArgumentException("no active object " + name);
			}
			return go;
		}

		private static void Send(GameObject a, GameObject b, string message)
		{
			a.SendMessage(message, b.GetComponent<Collider>());
			b.SendMessage(message, a.GetComponent<Collider>());
		}

		private static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}
	}
}
