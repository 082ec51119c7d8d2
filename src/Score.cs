using UnityEngine;

/// <summary>
/// The scoreboard. A basket scores 2 while the player stands in the two-point zone, else 3. Baskets in
/// a row are counted in counterx3: the second adds an x2, the third an x3, restarts the count and sets
/// the fire streak.
/// </summary>
public class Score : MonoBehaviour {

	public int score, x2, x3, counterx2, counterx3;
	public bool fireBall, boolx2x3;
	public int counterBalls;
	public Limitation zone;
	public HUD hud;

	public void PlusBalls(int balls)
	{
		for (int n = 0; n < balls; n++)
		{
			if (zone.doble)
			{
				score += 2;
				hud.FeedbackDoble();
			}
			else
			{
				score += 3;
				hud.FeedbackTriple();
			}
			counterx3 += 1;
			if (counterx3 == 2)
			{
				x2 += 1;
			}
			if (counterx3 == 3)
			{
				x3 += 1;
				counterx3 = 0;
				fireBall = true;
			}
		}
	}

	public void CounterBalls(int balls)
	{
		counterBalls += balls;
	}
}
