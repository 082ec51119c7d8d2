/*
 * Lists three court phases, numbered 0 to 2 in written order.
 */
namespace ALRATIX.Basketball.Managers
{
	public enum CourtState
	{
		Initializing,
		Playing,
		Finished
	}
}
