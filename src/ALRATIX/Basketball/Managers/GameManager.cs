/*
 * Lazily created, scene-persistent singleton that runs the menu and game flow. StartGame and
 * RestartGame run StartGameRoutine, which loads the level and finds its ShootController and
 * PlayerController. It then initializes them in order and moves CurrentState from Initializing to
 * Playing. During play it moves the player when a ShootBall asks for it. ReturnToHome clears
 * leftover balls, drops that listener and reloads the main scene and menus.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using eeGames.Widget;
using ALRATIX.Basketball.UI;
using ALRATIX.Basketball.Gameplay;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.Managers
{
	public class GameManager : MonoBehaviour
	{
		#region Private Variables
		private ShootController shootController;
		private PlayerController playerController;

		private GameMode currentGameMode;

		private string currentLevel;
		#endregion

		#region Singleton
		private static GameManager instance;

		public static GameManager Instance
		{
			get
			{
				// Created on first access, and DontDestroyOnLoad keeps it and its coroutines alive
				// across the scene loads it starts.
				if(instance == null)
				{
					GameObject gameManager = new GameObject("_GameManager");
					instance = gameManager.AddComponent<GameManager>();
					DontDestroyOnLoad(gameManager);
				}
				return instance;
			}
		}
		#endregion

		/// <summary>
		/// ShootController accepts flicks only while this is Playing; UIInGame sets Finished at
		/// game end.
		/// </summary>
		public CourtState CurrentState {get; private set;}
		
		#region Unity callbacks
		void OnGUI()
		{
		}

		void Start () 
		{
		}

		void OnDestroy()
		{
		}

		void OnLevelWasLoaded(int level)
		{
			print(level);
		}
		#endregion

		[HideInInspector]
		public void Initialize()
		{
			WidgetManager.Instance.Push(WidgetName.BasketballDefaultMenu, true);
			WidgetManager.Instance.Push(WidgetName.BasketballMainMenu, true);
		}

		[HideInInspector]
		public void StartGame(GameMode mode, string sceneName)
		{
			currentGameMode = mode;
			currentLevel = sceneName;
			StartCoroutine(StartGameRoutine(mode, sceneName));
		}

		[HideInInspector]
		public void RestartGame()
		{
			// Removes every ball left in the current scene before the level is loaded again.
			CleanUp();
			StartCoroutine(StartGameRoutine(currentGameMode, currentLevel));
		}

		[HideInInspector]
		public void ReturnToHome()
		{
			CleanUp();

			// Unbind the events when going back to home.
			Events.ShootBall -= OnShootBall;

			// Go back to the Main menu page
			WidgetManager.Instance.UnWindStack();

			SceneManager.LoadScene(Constants.MAIN_SCENE);

			// The menus are pushed again because the widget stack was unwound above.
			Initialize();
		}

		[HideInInspector]
		public void ShowModesSelection()
		{
			WidgetManager.Instance.Push(WidgetName.BasketballModeSelection, true);
		}

		[HideInInspector]
		public void ShowMainMenu()
		{
			WidgetManager.Instance.Pop();
		}

		public void SetState(CourtState state)
		{
			CurrentState = state;
		}

		#region Private Methods
		private IEnumerator StartGameRoutine(GameMode mode, string sceneName)
		{
			WidgetManager.Instance.UnWindStack();

			// Load the LoadingPanel
			WidgetManager.Instance.Push(WidgetName.BasketballLoadingPanel);

			CurrentState = CourtState.Initializing;

			// Load the scene required
			AsyncOperation sceneLoading = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
			// Waits for the full load so FindObjectOfType below sees the new scene's objects.
			yield return sceneLoading;
			print("Loaded  + " + sceneLoading.isDone);
			
			WidgetManager.Instance.UnWindStack();

			// Load the InGame Widget
			WidgetManager.Instance.Push(WidgetName.BasketballInGame);

			// Get the ShootController from the scene
			shootController = FindObjectOfType<ShootController>();
			playerController = FindObjectOfType<PlayerController>();

			// ShootController must subscribe to SpawnBall before PlayerController.Initialize
			// raises the first spawn, or no ball appears.
			shootController.Initialize();

			// Removing before adding keeps a restart from registering the handler twice.
			Events.ShootBall -= OnShootBall;
			Events.ShootBall += OnShootBall;
			playerController.Initialize(mode);

			// Initialize reset the shoot index to 0, so the player starts at the first point,
			// facing the target.
			playerController.ChangePosition(shootController.GetCurrentShootPoint().shootPosition.position, shootController.TargetPosition());
						
			CurrentState = CourtState.Playing;
		}

		private void OnShootBall(object sender, ShootBallArgs args)
		{
			if(args.ChangePlayerPosition)
			{
				playerController.ChangePosition(shootController.ChangeShootPosition(), shootController.TargetPosition());
			}
		}

		private void CleanUp()
		{
			GameObject[] basketballs = GameObject.FindGameObjectsWithTag(Constants.BASKETBALL_TAG);
			for(int i = basketballs.Length - 1; i >= 0; --i)
			{
				Destroy(basketballs[i]);
			}
		}
		#endregion
	}
}
