namespace ALRATIX.Basketball.Managers
{
	/// <summary>
	/// The value is what the PlayerController counts down: seconds for TimeAttack, balls for the others.
	/// </summary>
	public enum GameMode
	{
		TimeAttack = 60,
		Mode10Shots = 10,
		Mode5Shots = 5,
		ModeQuickShot = 1
	}
}
